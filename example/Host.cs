// The example host: it plays the Unity player's part for the game's scripts. It builds scene 0 and
// scene 1 as their scene files would, reads one command a line, feeds the engine stand-in's input, runs
// its player loop and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TallaRex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the components of the scene now loaded. build sets them, and after a scene change the
/// other scene's fields still point at objects Engine.Clear has removed, so run's scene check keeps
/// commands away from them.
/// </summary>
public class Host {
	// Scene 0
	public IntroScript intro;
	public Level level;

	// Scene 1
	public GameManager manager;
	public CameraFollow cam;
	public CanvasScript canvas;
	public MenuScript menu;

	/// <summary>
	/// Set by Application.quitting; it ends Main's read loop and cuts frames short.
	/// </summary>
	public bool quit;

	public Host() {
		Screen.width = 1080;
		Screen.height = 1920;
		Time.timeScale = 1f;
		Application.quitting += () => quit = true;
		// loadScene must be hooked before LoadLevel(0), because LoadLevel only invokes it when it
		// is set, and without it scene 0 would have no objects and intro would stay null.
		Engine.loadScene = build;
		Application.LoadLevel(0);
	}

	static void Main() {
		var host = new Host();
		Console.WriteLine(host.status());
		string line;
		// Blank lines are skipped without running frames. The caught exceptions come from bad
		// arguments: "wait" alone parses the word wait as a number (FormatException), "key Q"
		// names no KeyCode (ArgumentException), and "key" alone has no w[1]
		// (IndexOutOfRangeException).
		while (!host.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) {
				continue;
			}
			try {
				Console.WriteLine(host.run(line));
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.WriteLine("bad command: " + line);
			}
		}
	}

	// function run: does what the command says, runs its frames, and tells what the screen shows
	public string run(string line) {
		// Dropping empty entries keeps repeated spaces from making empty words, and Main never
		// passes a blank line, so w[0] exists.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Reads the last word in invariant culture, so "hold left 1.5" gives 1.5 whatever the
		// system locale.
		float number() => float.Parse(w[^1], CultureInfo.InvariantCulture);
		// tap and level run only in scene 0, and every other command but wait runs only in scene
		// 1. "play" in scene 0 gives false != true, so it is refused, while "tap" there gives true
		// != true and goes on. An unknown word in scene 0 is refused here and never reaches
		// default.
		if (w[0] != "wait" && (w[0] == "tap" || w[0] == "level") != (Application.loadedLevel == 0)) {
			return "no " + w[0] + " in scene " + Application.loadedLevel;
		}
		switch (w[0]) {
		case "tap": intro.loadLevel(); break;
		case "level": level.onButtonClicked(); break;
		case "play": manager.buttonPlayClicked(); break;
		case "setting": manager.buttonSettingClicked(); break;
		case "credit": manager.buttonCreditClicked(); break;
		case "back": manager.buttonBackClicked(); break;
		case "pause": manager.buttonPauseClicked(); break;
		case "throw": manager.buttonThrowClicked(); break;
		case "volume": canvas.setVolume(number()); break;
		case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); break;
		case "text":
			// Finds the MenuScript method whose ContextMenu item is "text" and calls it with the
			// number, as the editor's context menu would.
			typeof(MenuScript).GetMethods().First(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == "text")
				.Invoke(menu, new object[] { number() });
			break;
		case "left":
		case "right":
			// The axis stays set across frames, so it is held for the given time and then put back
			// to 0. These commands skip the 0.8 s settle at the end.
			float held = number();
			Input.SetAxis("Horizontal", w[0] == "left" ? -1f : 1f);
			frames(held);
			Input.SetAxis("Horizontal", 0f);
			return status();
		case "swipe":
			// Each touch call is one frame, since Engine.Frame clears touches after it. The finger
			// goes from (540, 576) to (540, 1152) pixels on the 1080 by 1920 screen.
			touch(TouchPhase.Began, 0.5f, 0.3f);
			touch(TouchPhase.Moved, 0.5f, 0.6f);
			touch(TouchPhase.Ended, 0.5f, 0.6f);
			break;
		case "hold":
			// Any side word other than left holds the right side. The frames run are Began, one
			// Stationary per 0.02 s, and Ended: "hold left 1" gives 1 + 50 + 1 = 52 frames.
			float x = w[1] == "left" ? 0.2f : 0.8f, touched = number();
			touch(TouchPhase.Began, x, 0.5f);
			for (int i = 0; i < frameCount(touched); i++) {
				touch(TouchPhase.Stationary, x, 0.5f);
			}
			touch(TouchPhase.Ended, x, 0.5f);
			return status();
		case "wait": frames(number()); return status();
		default: return "unknown command: " + line;
		}
		// Button, key, volume and text commands then run 0.8 s, that is 40 frames, so the game's
		// response is in the status.
		frames(0.8f);
		return status();
	}

	// function frames
	void frames(float seconds) {
		// Stops early once quit is set, so a quit during a long wait ends it at once.
		for (int i = 0; i < frameCount(seconds) && !quit; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// Counts frames, not game time. Engine.Frame advances 0.02 s times timeScale, so at timeScale
	/// 0.5 "wait 1" runs 50 frames and 0.5 s of game time. Math.Round rounds halves to even, and a
	/// zero or negative time runs no frames.
	/// </summary>
	static int frameCount(float seconds) => (int)Math.Round(seconds / 0.02f);

	// function touch: one frame with one finger at a share of the screen
	void touch(TouchPhase phase, float x, float y) {
		// Shares become pixels, so x 0.2 gives 216. The new array replaces any earlier touch.
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x * Screen.width, y * Screen.height) } };
		Engine.Frame();
	}

	// function status
	public string status() {
		if (Application.loadedLevel == 0) {
			// Color.Equals compares the struct's fields, so only exactly (1, 0, 0, 1) reads as
			// red.
			return "= scene 0 | " + intro.text.text + (intro.text.color.Equals(Color.red) ? " (red)" : "");
		}
		GameManager m = manager;
		// The right wind label is shown whenever the left one is disabled.
		Text wind = m.textWindLeft.enabled ? m.textWindLeft : m.textWindRight;
		// Only names of these objects that are active in the hierarchy are printed, and WindLeft
		// stands for both wind labels.
		var shown = new[] { m.buttonPlay.gameObject, m.buttonSetting.gameObject, m.buttonCredit.gameObject, m.menuSetting, m.menuCredit,
			m.introArrow, m.textPoint.gameObject, m.textWindLeft.gameObject, m.imageCombo.gameObject, m.buttonThrow.gameObject, m.buttonPause.gameObject };
		Transform target = cam.targetPlayer.transform;
		// The Play button's child 2 is its Text, because button put two Image children before the
		// label. The arrow count covers every active Player, Instantiate clones included.
		return "= scene 1 | " + m.gameState + " | " + m.textPoint.text + " | wind " + wind.text
			+ " | menu wind " + (menu.textLeft.enabled ? "<img> " + menu.textLeft.text : menu.textRight.text + " <img>")
			+ " | combo \"" + m.textCombo.text + "\" sprite " + (m.imageCombo.sprite?.name ?? "none")
			+ " | shown: " + string.Join(" ", shown.Where(g => g.activeInHierarchy).Select(g => g.name))
			+ " | " + m.buttonPlay.transform.GetChild(2).GetComponent<Text>().text + " | volume " + AudioListener.volume
			+ " | timeScale " + Time.timeScale + " | arrows " + UnityEngine.Object.FindObjectsOfType<Player>().Length
			+ " | target " + target.position + " yaw " + target.eulerAngles.y.ToString("F1")
			+ (cam.targetPlayer.isNotSleep ? " flying" : " resting");
	}

	// function build: the objects of a scene, wired as the scene's inspector does
	void build(int scene) {
		// Application.LoadLevel calls this after Engine.Clear, so each scene's fields are assigned
		// afresh.
		if (scene == 0) {
			GameObject canvas0 = ui("Canvas", null);
			Text introText = label("IntroText", canvas0, "TAP TO START");
			intro = introText.gameObject.AddComponent<IntroScript>();
			intro.text = introText;
			level = button("Level", canvas0, "LEVEL 1", 0).gameObject.AddComponent<Level>();
			return;
		}
		GameObject c = ui("Canvas", null);
		canvas = c.AddComponent<CanvasScript>();
		manager = new GameObject("GameManager").AddComponent<GameManager>();
		GameManager m = manager;
		m.googleAnalytics = m.gameObject.AddComponent<GoogleAnalyticsV4>();
		m.audioCombo = m.gameObject.AddComponent<AudioSource>();
		// The same Text objects serve both the manager and the canvas script.
		m.textWindLeft = canvas.textLeft = label("WindLeft", c, string.Empty);
		m.textWindRight = canvas.textRight = label("WindRight", c, string.Empty);
		m.textPoint = label("Point", c, "Point: 0");
		m.imageCombo = ui("Combo", c).AddComponent<Image>();
		m.textCombo = label("ComboText", m.imageCombo.gameObject, string.Empty);
		m.buttonThrow = button("Throw", c, "THROW", 0);
		// Pause gets no label, because with text null button adds none.
		m.buttonPause = button("Pause", c, null, 0);
		m.buttonPlay = button("Play", c, "PLAY", 2);
		m.buttonSetting = button("Setting", c, "SETTING", 2);
		m.buttonCredit = button("Credit", c, "CREDIT", 2);
		m.menuSetting = menuOf("MenuSetting", c, "VOLUME");
		// menuOf puts Back at child 0 and the text at child 1, so the Slider goes under the VOLUME
		// text. It is inactive in the hierarchy because its parent menu is already hidden.
		ui("Slider", m.menuSetting.transform.GetChild(1).gameObject);
		m.menuCredit = menuOf("MenuCredit", c, "CREDITS");
		m.introArrow = new GameObject("IntroArrow");
		// SetActiveRecursively also hides children, such as ComboText under Combo.
		foreach (Component hidden in new Component[] { m.textWindLeft, m.textWindRight, m.textPoint, m.imageCombo, m.buttonThrow, m.buttonPause }) {
			hidden.gameObject.SetActiveRecursively(false);
		}

		GameObject mc = ui("MenuCanvas", null);
		menu = mc.AddComponent<MenuScript>();
		menu.textLeft = label("WindLeft", mc, string.Empty);
		menu.textRight = label("WindRight", mc, string.Empty);
		menu.imageLeft = ui("ArrowLeft", mc).AddComponent<Image>();
		menu.imageRight = ui("ArrowRight", mc).AddComponent<Image>();

		// Engine.Physics pairs only boxes of different roots where one root has a Rigidbody. So
		// the arrow's own boxes never meet each other, and the vase and plane, which have no
		// Rigidbody, register only against the arrow. The arrow's boxes are not triggers; the
		// triggers they meet are set at the end.
		var a = new GameObject("Arrow");
		a.transform.position = new Vector3(0f, 35f, -10f);
		a.transform.Rotate(new Vector3(326f, 0f, 0f));
		a.AddComponent<Rigidbody>();
		Player arrow = a.AddComponent<Player>();
		arrow.arrowAudioSource = a.AddComponent<AudioSource>();
		arrow.text = canvas;
		arrow.manager = m;
		box("Shaft", a, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
		box("Trigger", a, Vector3.forward, new Vector3(0.5f, 0.5f, 0.5f));
		GameObject flame = node("Flame", a, Vector3.zero);
		arrow.particle = node("Particles", flame, Vector3.zero).AddComponent<ParticleSystem>();
		node("Light", flame, Vector3.zero).AddComponent<Light>();
		box("Arrowhead", a, Vector3.forward, new Vector3(0.5f, 0.5f, 0.5f)).gameObject.tag = "Arrowhead";
		node("Pointer", a, Vector3.zero);
		m.fistArrow = arrow;

		cam = new GameObject("Main Camera").AddComponent<CameraFollow>();
		cam.transform.position = new Vector3(0f, 20f, -40f);
		cam.targetPlayer = arrow;
		m.cam = cam;

		// The mouth spans y 3.25 to 4.75 and the body y 0 to 3 around the vase at z 41, which
		// leaves a gap between them.
		GameObject vase = node("Vase", null, new Vector3(0f, 0f, 41f));
		Collider mouth = box("Mouth", vase, new Vector3(0f, 4f, 0f), new Vector3(3f, 1.5f, 3f));
		ColliderTrigger goal = mouth.gameObject.AddComponent<ColliderTrigger>();
		goal.manager = m;
		goal.audioGoal = mouth.gameObject.AddComponent<AudioSource>();
		Collider body = box("Body", vase, new Vector3(0f, 1.5f, 0f), new Vector3(4f, 3f, 4f));
		body.gameObject.AddComponent<VaseTrigger>();
		// The plane spans y -0.5 to 0.5. It overlaps the vase body, but neither root has a
		// Rigidbody, so that pair is never reported.
		Collider plane = box("Plane", null, Vector3.zero, new Vector3(1000f, 1f, 1000f));
		PlaneTrigger ground = plane.gameObject.AddComponent<PlaneTrigger>();
		ground.cam = cam;
		ground.manager = m;
		mouth.isTrigger = body.isTrigger = plane.isTrigger = true;
	}

	/// <summary>
	/// A null parent leaves the object a root. The parent is set before the local position is
	/// placed.
	/// </summary>
	static GameObject node(string name, GameObject parent, Vector3 localPosition) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = localPosition;
		return g;
	}

	static Collider box(string name, GameObject parent, Vector3 localPosition, Vector3 size) {
		Collider collider = node(name, parent, localPosition).AddComponent<Collider>();
		collider.size = size;
		return collider;
	}

	static GameObject ui(string name, GameObject parent) {
		// Passing RectTransform makes the transform a RectTransform, which Graphic.rectTransform
		// casts to.
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.parent = parent?.transform;
		return g;
	}

	static Text label(string name, GameObject parent, string text) {
		Text t = ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A button with its label at the child index the game reads.
	static Button button(string name, GameObject parent, string text, int labelIndex) {
		GameObject b = ui(name, parent);
		b.AddComponent<Image>();
		// The children Image0 up to Image(labelIndex - 1) come before the label, so labelIndex 2
		// puts Text at child 2.
		for (int i = 0; i < labelIndex; i++) {
			ui("Image" + i, b).AddComponent<Image>();
		}
		if (text != null) {
			label("Text", b, text);
		}
		return b.AddComponent<Button>();
	}

	// A hidden menu: a BACK button, then its text.
	static GameObject menuOf(string name, GameObject parent, string text) {
		GameObject g = ui(name, parent);
		button("Back", g, "BACK", 0);
		label("Text", g, text);
		// Hiding after both children exist hides them too.
		g.SetActiveRecursively(false);
		return g;
	}
}
