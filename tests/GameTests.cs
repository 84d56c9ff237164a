/*
 * These tests drive a Host through the text commands a player would give: taps, buttons, keys,
 * axis turns and "wait N" seconds. After each command they check the GameManager, the camera, the
 * two wind canvases and the console log. The log is the only place where sounds, ads, analytics
 * and particle stops can be seen. Most tests start from game(), which passes the intro and presses
 * play. The aim helpers then read the arrow the camera targets, because each rethrow or landing
 * hands the camera a new Player.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TallaRex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, then the rules the jobs rest on, each through the scenes the example
// host builds and the commands a player gives it.
public class GameTests {
	/// <summary>
	/// xUnit builds a new class instance for each test, so each test's log holds only that test's
	/// output.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		// Console.SetOut is process-wide, so it has to run before the Host is created or the first
		// lines of output would go to the old writer.
		Console.SetOut(log);
	}

	/// <summary>
	/// The intro tap loads level 1 and play moves to kGamePlay, with the camera on fistArrow as
	/// Job03 checks.
	/// </summary>
	static Host game() {
		var h = new Host();
		h.run("tap");
		h.run("play");
		return h;
	}

	// Turns the resting arrow against its wind with the Horizontal axis, then throws it.
	static Player aimAndThrow(Host h) {
		Player arrow = h.cam.targetPlayer;
		// The turn is |windX| × 0.0092 axis units, away from the wind's side. For example, windX
		// 100 gives "left 0.92", which is about 4.6 degrees at the 5 degrees per unit Job08 shows.
		// Invariant culture keeps the decimal point a dot on any machine locale.
		h.run((arrow.windX > 0 ? "left " : "right ") + (Math.Abs(arrow.windX) * 0.0092f).ToString(CultureInfo.InvariantCulture));
		h.run("throw");
		return arrow;
	}

	// Turns the resting arrow 15 degrees right, past where any wind could bring it to the vase, then throws it.
	static Player throwWide(Host h) {
		h.run("right 3");
		h.run("throw");
		// After the throw the camera still targets the thrown arrow until it lands and rests, as
		// Job13 traces.
		return h.cam.targetPlayer;
	}

	/// <summary>
	/// Every live Player in the shared world is counted, including fistArrow, and destroyed arrows
	/// drop out.
	/// </summary>
	static int arrows() => UnityEngine.Object.FindObjectsOfType<Player>().Length;

	/// <summary>
	/// activeInHierarchy is false if the object or any parent is inactive.
	/// </summary>
	static bool shown(Component c) => c.gameObject.activeInHierarchy;

	[Fact]
	public void Job01_TappingTheIntroTextTurnsItRedAndLoadsTheGame() {
		var h = new Host();
		Text text = h.intro.text;
		h.run("tap");
		Assert.Equal(Color.red, text.color);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Job02_TheLevelButtonLoadsTheGame() {
		var h = new Host();
		h.run("level");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(GameState.kGameIntro, h.manager.gameState);
	}

	[Fact]
	public void Job03_PlayHidesTheMenuShowsTheHudAndPutsTheCameraAtTheStart() {
		GameManager m = game().manager;
		Assert.Equal(GameState.kGamePlay, m.gameState);
		Assert.False(m.introArrow.activeSelf || shown(m.buttonPlay) || shown(m.buttonCredit));
		Assert.True(shown(m.textPoint) && shown(m.textWindLeft) && shown(m.imageCombo) && shown(m.buttonThrow) && shown(m.buttonPause));
		Assert.True(m.cam.isTransform);
		Assert.Equal(m.fistArrow.transform.position + m.cam.offset, m.cam.transform.position);
	}

	[Fact]
	public void Job04_SettingsSetTheVolumeAndGoBack() {
		var h = new Host();
		h.run("tap");
		h.run("setting");
		Assert.True(h.manager.menuSetting.activeSelf && !shown(h.manager.buttonPlay));
		h.run("volume 0.3");
		Assert.Equal(0.3f, AudioListener.volume);
		h.run("back");
		Assert.True(!h.manager.menuSetting.activeSelf && shown(h.manager.buttonPlay));
	}

	[Fact]
	public void Job05_CreditsOpenAndGoBack() {
		var h = new Host();
		h.run("tap");
		h.run("credit");
		Assert.True(h.manager.menuCredit.activeSelf && !shown(h.manager.buttonSetting));
		h.run("back");
		Assert.True(!h.manager.menuCredit.activeSelf && shown(h.manager.buttonSetting));
	}

	[Fact]
	public void Job06_EachNewArrowShowsItsWindOnItsSide() {
		Host h = game();
		h.run("key r");
		Player arrow = h.cam.targetPlayer;
		Text side = arrow.windX > 0 ? h.manager.textWindLeft : h.manager.textWindRight;
		Assert.NotSame(h.manager.fistArrow, arrow);
		Assert.True(side.enabled);
		// The label value is round(windX × 5) / 100 taken as a magnitude. For example, windX 150
		// gives 750, which shows as 7.5. Positive wind uses the left text.
		Assert.Contains(Mathf.Abs(Mathf.Round(arrow.windX * 5f) / 100f).ToString(), side.text);
	}

	[Fact]
	public void Job07_TheMenuCanvasShowsTheWindWithItsArrowImage() {
		var h = new Host();
		h.run("tap");
		h.run("text -40");
		Assert.True(h.menu.textRight.enabled && h.menu.imageRight.enabled && !h.menu.imageLeft.enabled);
		// For -40 the value is |round(-200)| / 100 = 2, and the menu canvas pads it with spaces on
		// the side away from its arrow image.
		Assert.Equal("2   ", h.menu.textRight.text);
		h.run("text 150");
		Assert.True(h.menu.textLeft.enabled && h.menu.imageLeft.enabled);
		Assert.False(h.menu.textRight.enabled || h.menu.imageRight.enabled);
		Assert.Equal("   7.5", h.menu.textLeft.text);
	}

	[Fact]
	public void Job08_TheHorizontalAxisTurnsTheRestingArrow() {
		Host h = game();
		h.run("left 1");
		// One axis unit turns the arrow 5 degrees left, and eulerAngles wraps -5 to 355.
		Assert.InRange(h.cam.targetPlayer.transform.eulerAngles.y, 354.8f, 355.2f);
	}

	[Fact]
	public void Job09_ThrowLaunchesTheArrowAndTheCameraFollowsIt() {
		Host h = game();
		h.run("throw");
		Player arrow = h.cam.targetPlayer;
		Assert.True(arrow.isNotSleep);
		Assert.True(arrow.transform.position.z > 10f);
		Assert.Equal(arrow.transform.position + h.cam.offset, h.cam.transform.position);
	}

	[Fact]
	public void Job10_AThrowIntoTheVaseScoresAndAdvancesTheCombo() {
		Host h = game();
		Player arrow = aimAndThrow(h);
		h.run("wait 6");
		Assert.Equal("Point: 1", h.manager.textPoint.text);
		Assert.Equal("0", h.manager.imageCombo.sprite.name);
		// The arrow's fifth child is hidden once the arrow scores.
		Assert.False(arrow.transform.GetChild(4).gameObject.activeSelf);
		Assert.Contains("sound: Mouth", log.ToString());
		aimAndThrow(h);
		h.run("wait 3");
		Assert.Equal("1", h.manager.imageCombo.sprite.name);
		// The second step adds its point plus a bonus of 1, which takes the total from 1 to 3.
		Assert.Equal("Point: 3", h.manager.textPoint.text);
	}

	[Fact]
	public void Job11_AMissedThrowResetsTheCombo() {
		Host h = game();
		throwWide(h);
		// The combo image stays empty while the wide throw is still in flight.
		Assert.Null(h.manager.imageCombo.sprite);
		h.run("wait 2.4");
		Assert.Equal("0", h.manager.imageCombo.sprite.name);
		Assert.Equal("Point: 0", h.manager.textPoint.text);
	}

	[Fact]
	public void Job12_TheVaseBodyStopsTheArrow() {
		Host h = game();
		Player arrow = aimAndThrow(h);
		h.run("wait 1.6");
		Assert.Contains("To ZERO", log.ToString());
		Assert.False(arrow.isTransfrom);
		// A height above 1 means the arrow rests on the vase body, not on the ground.
		Assert.True(arrow.transform.position.y > 1f);
	}

	[Fact]
	public void Job13_LandingStopsTheArrowThenANewOneComes() {
		Host h = game();
		Player arrow = throwWide(h);
		h.run("wait 1.6");
		// On landing, the second child of the arrow's third child is hidden and its particles
		// stop.
		Assert.False(arrow.transform.GetChild(2).GetChild(1).gameObject.activeSelf);
		Assert.Contains("particles stop: Particles", log.ToString());
		Assert.False(h.cam.isTransform);
		// The timeline runs as follows. The arrow lands at 1.6 s, is asleep but still watched at
		// 3.6 s, and by 4.2 s a new arrow has taken the camera.
		h.run("wait 2");
		Assert.False(arrow.isNotSleep);
		Assert.Same(arrow, h.cam.targetPlayer);
		h.run("wait 0.6");
		Assert.NotSame(arrow, h.cam.targetPlayer);
		Assert.True(h.cam.isTransform);
	}

	[Fact]
	public void Job14_RethrowSpawnsAnArrowAtTheStartAndKeepsFiveAtMost() {
		Host h = game();
		h.run("key r");
		Player first = h.cam.targetPlayer;
		Assert.Equal(2, arrows());
		// A rethrown arrow always spawns at (0, 35, -10) with a pitch of 326 degrees.
		Assert.Equal(new Vector3(0f, 35f, -10f), first.transform.position);
		Assert.Equal(326f, first.transform.eulerAngles.x, 0.01f);
		Assert.Contains("analytics: screen hit, campaign reThrow", log.ToString());
		// Five more rethrows raise the spawned total to seven, yet only five remain and the first
		// one is gone.
		for (int i = 0; i < 5; i++) {
			h.run("key r");
		}
		Assert.Equal(5, arrows());
		Assert.DoesNotContain(first, UnityEngine.Object.FindObjectsOfType<Player>());
	}

	[Fact]
	public void Job15_TheBannerComesAtStartAndInterstitialsAtGrowingRethrowCounts() {
		Host h = game();
		Assert.Contains("ad shown: smart banner", log.ToString());
		string seen = string.Empty;
		for (int i = 1; i <= 20; i++) {
			// The log is cleared before each rethrow so each check sees only that rethrow's ad
			// output.
			log.GetStringBuilder().Clear();
			h.run("key r");
			seen += log.ToString().Contains("ad requested: interstitial") ? " request " + i : string.Empty;
			seen += log.ToString().Contains("ad shown: interstitial") ? " show " + i : string.Empty;
		}
		// Requests and shows alternate, and the gaps between them grow: 4, 4, 6, 6.
		Assert.Equal(" request 4 show 8 request 14 show 20", seen);
	}

	[Fact]
	public void Job16_PauseStopsTimeAndPlayResumes() {
		Host h = game();
		GameManager m = h.manager;
		h.run("pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameState.kGamePause, m.gameState);
		// The play button's third child carries the label that pausing switches to RESUME.
		Assert.Equal("RESUME", m.buttonPlay.transform.GetChild(2).GetComponent<Text>().text);
		Assert.False(shown(m.buttonThrow) || shown(m.buttonPause) || shown(m.textWindLeft));
		h.run("play");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameState.kGamePlay, m.gameState);
		Assert.True(shown(m.buttonThrow) && !shown(m.buttonPlay));
	}

	[Fact]
	public void Job17_EscapeTwiceWithinASecondQuits() {
		Host h = game();
		h.run("key escape");
		h.run("key escape");
		Assert.True(h.quit);
	}

	[Fact]
	public void ComboStepsAndTheirBonusPoints() {
		Host h = game();
		GameManager m = h.manager;
		string seen = string.Empty;
		for (int i = 0; i < 8; i++) {
			// Each pass advances the combo, adds one point, then waits 3 s so the bonus finishes
			// counting before the next step.
			m.setCombo(true);
			m.increasePoint(1);
			seen += " " + m.imageCombo.sprite.name + ":" + m.textPoint.text;
			h.run("wait 3");
		}
		// Each step shows its point at once, then its bonus 0, 1, 1, 2, 2, 3, 6, 6 a point at a time.
		Assert.Equal(" 0:Point: 1 1:Point: 2 2:Point: 4 3:Point: 6 4:Point: 9 5:Point: 12 6:Point: 16 6:Point: 23", seen);
		// The sprite stays "6" on the eighth step, and 23 plus the final bonus of 6 gives 29.
		Assert.Equal("Point: 29", m.textPoint.text);
	}

	[Theory]
	[InlineData(40f, true, "--2->")]
	[InlineData(0f, false, "<-0--")]
	[InlineData(-150f, false, "<-7.5--")]
	public void TheWindLabelSideAndValue(float wind, bool left, string text) {
		var h = new Host();
		h.run("tap");
		// The method is called under its own name, ChagneText, bypassing the "text" command.
		h.canvas.ChagneText(wind);
		Assert.Equal(left, h.canvas.textLeft.enabled);
		Assert.Equal(!left, h.canvas.textRight.enabled);
		Assert.Equal(text, (left ? h.canvas.textLeft : h.canvas.textRight).text);
	}

	[Fact]
	public void TheYawStaysInsideItsBand() {
		Host h = game();
		Transform arrow = h.cam.targetPlayer.transform;
		h.run("left 5");
		// "left 5" would reach -25 degrees but stops at 345, so -15 degrees is the lower bound.
		Assert.InRange(arrow.eulerAngles.y, 344.99f, 345.1f);
		h.run("right 10");
		// "right 10" from -15 degrees would reach 35 but stops at 18.
		Assert.InRange(arrow.eulerAngles.y, 17.9f, 18.01f);
	}

	[Fact]
	public void OtherInputsStartAimAndThrow() {
		var h = new Host();
		h.run("tap");
		// Pressing r on the menu also enters play.
		h.run("key r");
		Assert.Equal(GameState.kGamePlay, h.manager.gameState);
		Transform arrow = h.cam.targetPlayer.transform;
		// Holding left for 0.5 s lands the yaw between 350 and 358 degrees, not an exact angle.
		h.run("hold left 0.5");
		Assert.InRange(arrow.eulerAngles.y, 350f, 358f);
		h.run("hold right 1");
		Assert.InRange(arrow.eulerAngles.y, 5f, 10f);
		// Both key a and a swipe throw the resting arrow.
		h.run("key a");
		Assert.True(h.cam.targetPlayer.isNotSleep);
		h.run("key r");
		h.run("swipe");
		Assert.True(h.cam.targetPlayer.isNotSleep);
	}

	[Fact]
	public void PauseKeyThenPauseButtonRestoresTheTimeScale() {
		Host h = game();
		h.run("key p");
		Assert.Equal(0f, Time.timeScale);
		// The pause button after the p key returns the game to play and restores a time scale of
		// 1.
		h.run("pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameState.kGamePlay, h.manager.gameState);
	}

	[Fact]
	public void OneEscapeAtATimeDoesNotQuit() {
		Host h = game();
		h.run("key escape");
		// With 0.4 s of waiting between the presses, quit stays false.
		h.run("wait 0.4");
		h.run("key escape");
		Assert.False(h.quit);
	}

	[Fact]
	public void ALandingWhileTheCameraWatchesANewArrowDoesNotRethrow() {
		Host h = game();
		h.run("throw");
		// Rethrowing mid-flight hands the camera the new arrow, so the first arrow's landing
		// spawns no third one.
		h.run("key r");
		Player waiting = h.cam.targetPlayer;
		h.run("wait 6");
		Assert.Same(waiting, h.cam.targetPlayer);
		Assert.Equal(2, arrows());
	}

	[Fact]
	public void OnlyTheArrowsNamedCollidersCount() {
		Host h = game();
		var stone = new GameObject("Stone");
		stone.AddComponent<Rigidbody>();
		stone.AddComponent<Collider>();
		// The stone is placed at (0, 6, 41) so that a collider not named on the arrow is hit. The
		// hit only writes "CLGT" and neither scores nor stops the camera.
		stone.transform.position = new Vector3(0f, 6f, 41f);
		h.run("wait 2");
		Assert.Contains("CLGT", log.ToString());
		Assert.Equal("Point: 0", h.manager.textPoint.text);
		Assert.True(h.cam.isTransform);
		Assert.DoesNotContain("To ZERO", log.ToString());
	}
}
