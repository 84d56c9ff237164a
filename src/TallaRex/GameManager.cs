using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace TallaRex
{
	public enum GameState {
		kGameIntro,
		kGamePlay,
		kGamePause,
	};

	public class GameManager : MonoBehaviour {
		public GoogleAnalyticsV4 googleAnalytics;

		// Variable for Camera and base player
		public CameraFollow cam;
		public Player fistArrow;
		
		// Variables for text and buttons
		public Text textWindLeft, textWindRight, textPoint, textCombo;
		public Button buttonThrow, buttonPause, buttonPlay, buttonSetting, buttonCredit;
		public Image imageCombo;
		public GameObject introArrow, menuSetting, menuCredit;

		// Variables for audio
		public AudioSource audioCombo;

		// Variable for Game States
		public GameState gameState;

		// Variables for GoogleAd
		private BannerView bannerView;
		private InterstitialAd interstitial;

		// Variables for Touch input
		private float _posXBegan, _posXEnded, _posYBegan, _posYEnded, _hori, _maxTimeSwipe, _startTimeSwipe, _minDistanceSwipe, _DR; 
		private bool _isStationary, _isSwipe;

		// Variables for Game state
		private float _rotateValue, _timeScale;
		private int _numArrow, _nCombo, _pointCombo, _point, _nReThrow;
		private Queue<Player> _listArrow;
		
		// CONST VARIABLES
		private int MAXARROW, _nEscapePressed, _thresholdShowAds;
		
		// NEW COLOR
		private Color _colorNormal, _colorPressed;

		// Use this for initialization
		void Start () {

			// init CONST
			MAXARROW = 5;
			_thresholdShowAds = 8;
			_nEscapePressed = 0;
			_nReThrow = 1;
			
			// init variables
			_rotateValue = 0.1f;
			_point = 0;
			_nCombo = -1;
			_pointCombo = 0;
			_listArrow = new Queue<Player>();
			_numArrow = 0;
			_DR = Screen.width / 344f;
			_isSwipe = false;
			_isStationary = false;
			_maxTimeSwipe = 2f;
			_minDistanceSwipe = 100f * _DR;

			// init color
			_colorNormal = new Color(0.95f, 0.77f, 0.06f);
			_colorPressed = new Color(0.18f, 0.8f, 0.44f);

			gameState = GameState.kGameIntro;
			
			// init Game Fonts
			textCombo.fontSize = Mathf.RoundToInt(_DR * 36f);
			textPoint.fontSize = Mathf.RoundToInt(_DR * 30);
			textWindLeft.fontSize = Mathf.RoundToInt(_DR * 20f);
			textWindRight.fontSize = Mathf.RoundToInt(_DR * 20f);

			// init button font size
			buttonPlay.transform.GetChild(2).GetComponent<Text>().fontSize = Mathf.RoundToInt(_DR * 50f);
			buttonSetting.transform.GetChild(2).GetComponent<Text>().fontSize = Mathf.RoundToInt(_DR * 50f);
			buttonCredit.transform.GetChild(2).GetComponent<Text>().fontSize = Mathf.RoundToInt(_DR * 50f);
			buttonThrow.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(_DR * 13f);

			// init button image size
			buttonPlay.image.rectTransform.sizeDelta = new Vector2(160f  * _DR, 60f * _DR);
			buttonSetting.image.rectTransform.sizeDelta = new Vector2(160f * _DR, 60f * _DR);
			buttonCredit.image.rectTransform.sizeDelta = new Vector2(160f * _DR, 60f * _DR);
			buttonThrow.image.rectTransform.sizeDelta = new Vector2(60f * _DR, 60f* _DR);
			buttonPause.image.rectTransform.sizeDelta = new Vector2(160f * _DR, 30f * _DR);
			menuCredit.transform.GetChild(0).GetComponent<Button>().image.rectTransform.sizeDelta = new Vector2(160f * _DR, 60f * _DR);
			menuSetting.transform.GetChild(0).GetComponent<Button>().image.rectTransform.sizeDelta = new Vector2(160f * _DR, 60f * _DR);

			// init MenuSetting size
			menuSetting.transform.GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(280 * _DR, 30f * _DR);
			menuSetting.transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(160f * _DR, 25 * _DR);
			menuSetting.transform.GetChild(1).GetComponent<Text>().fontSize = Mathf.RoundToInt(_DR * 25f);

			// init game element size
			imageCombo.rectTransform.sizeDelta = new Vector2(51f * _DR, 100f * _DR);
			textPoint.rectTransform.sizeDelta = new Vector2(200f * _DR, 100f * _DR);
			textCombo.rectTransform.sizeDelta = new Vector2(100f * _DR, 60f* _DR);

			// init size position
			buttonThrow.transform.GetComponent<RectTransform>().position = new Vector3(-5f * _DR + Screen.width, 15 * _DR, 0f);
			buttonPause.transform.GetComponent<RectTransform>().position = new Vector3(10f * _DR, -20 * _DR + Screen.height, 0f);
			textWindLeft.rectTransform.position = new Vector3(5f * _DR, 100f * _DR + Screen.height / 2f, 0f);
			textWindRight.rectTransform.position = new Vector3(-5f * _DR + Screen.width, 100f * _DR + Screen.height / 2f, 0f);
			imageCombo.rectTransform.position = new Vector3(-10f * _DR + Screen.width, -18f * _DR + Screen.height, 0f);
			textPoint.rectTransform.position = new Vector3(-122f * _DR + Screen.width / 2, -15f * _DR + Screen.height, 0f);
			buttonSetting.transform.GetComponent<RectTransform>().localPosition = new Vector3(0f * _DR, -75f * _DR, 0f);
			buttonCredit.transform.GetComponent<RectTransform>().localPosition = new Vector3(0f * _DR, -150f * _DR, 0f);
			textCombo.rectTransform.localPosition = new Vector3(-15f * _DR, -5 * _DR, 0f);
			menuCredit.transform.GetChild(1).transform.localPosition = new Vector3(0f * _DR, -150f * _DR, 0f);
			menuSetting.transform.GetChild(1).transform.localPosition = new Vector3(0f * _DR, -80f * _DR, 0f);

			// request the banner ad
			RequestBanner();
		}

		// function setCombo
		public void setCombo(bool isGoal) {
			if (isGoal) {
				_nCombo++;
				if (_nCombo > 6) {
					_nCombo = 6;
				}
				imageCombo.sprite = Resources.Load<Sprite>(_nCombo.ToString());
				if (_nCombo == 1 || _nCombo == 2) {
					_pointCombo = 1;
				}
				else if (_nCombo == 3 || _nCombo == 4) {
					_pointCombo = 2;
				}
				else if (_nCombo == 5) {
					_pointCombo = 3;
				}
				else if (_nCombo == 6) {
					_pointCombo = 6;
				}
			}
			else {
				_nCombo = -1;
				_pointCombo = 0;
				imageCombo.sprite = Resources.Load<Sprite>("0");
			}
		}

		// function displayCombo
		IEnumerator displayTextCombo() {
			yield return new WaitForSeconds(0.4f);

			if (_nCombo == 1) {
				textCombo.color = new Color (0.18f, 0.8f, 0.44f);
			}
			else if (_nCombo == 2) {
				textCombo.color = new Color (0.15f, 0.68f, 0.38f);
			}
			else if (_nCombo == 3) {
				textCombo.color = new Color (0.95f, 0.77f, 0.06f);
			}
			else if (_nCombo == 4) {
				textCombo.color = new Color (0.95f, 0.61f, 0.07f);
			}
			else if (_nCombo == 5) {
				textCombo.color = new Color (0.91f, 0.3f, 0.24f);
			}
			else if (_nCombo == 6) {
				textCombo.color = new Color (0.75f, 0.22f, 0.17f);
			}

			textCombo.text = " +" + _pointCombo.ToString();
			yield return new WaitForSeconds(0.5f);
			int remaining = _pointCombo;
			while (remaining > 0) {
				audioCombo.Play();
				_pointCombo --;
				textCombo.text = "+" + _pointCombo.ToString();
				_point ++ ;
				textPoint.text = "Point: " + _point.ToString();
				yield return new WaitForSeconds(0.2f);
				remaining --;
			}
			textCombo.text = string.Empty;
		}

		// function increasePoint
		public void increasePoint(int point) {
			_point += point;
			textPoint.text = "Point: " + _point.ToString();
			if (_pointCombo > 0) {
				StartCoroutine(displayTextCombo());
			}
		}

		// function createAdRequest
		AdRequest createAdRequest() {
			return new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)
					.AddKeyword("game")
					.AddExtra("color_bg", "9B30FF")
					.Build();
		}

		// function requestBanner
		private void RequestBanner() {
			#if UNITY_EDITOR
			string adUnitId = "unused";
			#elif UNITY_ANDROID
			string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
			#elif UNITY_IPHONE
			string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
			#else
			string adUnitId = "unexpected_platform";
			#endif
			
			bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
			// Load a banner ad.
			bannerView.LoadAd(createAdRequest());
		}

		// function RequestInterstitial
		private void RequestInterstitial() {
			#if UNITY_EDITOR
			string adUnitId = "unused";
			#elif UNITY_ANDROID
			string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
			#elif UNITY_IPHONE
			string adUnitId = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
			#else
			string adUnitId = "unexpected_platform";
			#endif
			
			// Destroy the last interstitial, then create an interstitial.
			if (interstitial != null) {
				interstitial.Destroy();
			}
			interstitial = new InterstitialAd(adUnitId);
			
			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			
			// Load the interstitial with the request.
			interstitial.LoadAd(createAdRequest());
		}

		// function showAds
		IEnumerator showAds() {
			yield return new WaitForSeconds(5f);
		}

		// function buttonCreditClicked
		public void buttonCreditClicked() {
			menuCredit.transform.GetChild(1).GetComponent<Text>().fontSize = Mathf.RoundToInt(_DR * 20f);
			setMainMenuShow(false);
			menuCredit.SetActiveRecursively(true);
		}
	
		// function click escape 2-times
		IEnumerator escapePressed() {
			_nEscapePressed ++;
			if (_nEscapePressed == 2) {
				Application.Quit();
			}
			yield return new WaitForSeconds(1f);
			_nEscapePressed = 0;
		}

		// function set Button Click
		public void buttonPlayClicked() {
			if (gameState == GameState.kGamePause) {
				StartCoroutine(returnPlay());
				return;
			}
			StartCoroutine(setStateToStart());
		}

		public void buttonSettingClicked() {			
			menuSetting.SetActiveRecursively(true);
			setMainMenuShow(false);
		}

		public void buttonBackClicked() {
			menuSetting.SetActiveRecursively(false);
			menuCredit.SetActiveRecursively(false);
			setMainMenuShow(true);
		}	

		// function setMainMneuShow
		void setMainMenuShow(bool isShow) {
			buttonPlay.gameObject.SetActiveRecursively(isShow);
			buttonSetting.gameObject.SetActiveRecursively(isShow);
			buttonCredit.gameObject.SetActiveRecursively(isShow);
		}

		// function setState to GamePlay
		IEnumerator setStateToStart() {
			buttonPlay.transform.GetChild(2).GetComponent<Text>().color = _colorPressed;
			yield return new WaitForSeconds(0.2f);
			cam.setCameraToStart();
			introArrow.gameObject.SetActiveRecursively(false);
			setMainMenuShow(false);
			yield return new WaitForSeconds(0.5f);
			textPoint.gameObject.SetActiveRecursively(true);
			textWindLeft.gameObject.SetActiveRecursively(true);
			textWindRight.gameObject.SetActiveRecursively(true);
			imageCombo.gameObject.SetActiveRecursively(true);
			buttonPause.gameObject.SetActiveRecursively(true);
			buttonThrow.gameObject.SetActiveRecursively(true);
			gameState = GameState.kGamePlay;
		}
		
		// function buttonThrowClicked
		public void buttonThrowClicked() {
			if (cam.targetPlayer.isNotSleep == false) {
				cam.targetPlayer.setEnable();
			}
		}
		
		// function gamePause
		IEnumerator gamePause() {
			_timeScale = Time.timeScale;
			Time.timeScale = 0;
			Text bPText = buttonPlay.transform.GetChild(2).GetComponent<Text>();
			bPText.text = "RESUME";
			bPText.fontSize = Mathf.RoundToInt(_DR * 43f);
			bPText.color = _colorNormal;
			textWindLeft.gameObject.SetActiveRecursively(false);
			textWindRight.gameObject.SetActiveRecursively(false);
			buttonThrow.gameObject.SetActiveRecursively(false);
			buttonPause.gameObject.SetActiveRecursively(false);
			setMainMenuShow(true);
			gameState = GameState.kGamePause;
			yield return new WaitForSeconds(0f);
		}

		IEnumerator returnPlay() {
			Time.timeScale = _timeScale;
			print (_timeScale);
			Text bPText = buttonPlay.transform.GetChild(2).GetComponent<Text>();
			bPText.color = _colorPressed;
			yield return new WaitForSeconds(0.1f);
			textWindLeft.gameObject.SetActiveRecursively(true);
			textWindRight.gameObject.SetActiveRecursively(true);
			buttonThrow.gameObject.SetActiveRecursively(true);
			buttonPause.gameObject.SetActiveRecursively(true);
			setMainMenuShow(false);
			gameState = GameState.kGamePlay;
		}

		// function buttonPauseClicked
		public void buttonPauseClicked() {
			if (Time.timeScale == 0) {
				StartCoroutine(returnPlay());
				return;
			}
			StartCoroutine(gamePause());
		}

		
		// function reThorw
		public void reThrow() {
			if (_nReThrow == _thresholdShowAds) {
				if (interstitial.IsLoaded()) {
					interstitial.Show();
				}
				_nReThrow = 0;
				_thresholdShowAds += 4;
			}
			if (_nReThrow == _thresholdShowAds / 2) {
				RequestInterstitial();
			}

			Player tempArrow = Instantiate(fistArrow, new Vector3(0, 35f, -10f), new Quaternion());
			if (tempArrow == null) {
				print ("Lai");	
				reThrow();
				return;
			}
			_listArrow.Enqueue(tempArrow);
			tempArrow.transform.Rotate(new Vector3(326f, 0, 0));
			cam.targetPlayer = tempArrow;
			cam.setCameraToStart();
			_numArrow ++;
			_nReThrow ++;
			googleAnalytics.LogScreen(new AppViewHitBuilder().SetCampaignName("reThrow"));
		}
		
		// Update is called once per frame
		void Update () {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				StartCoroutine(escapePressed());
			}

			if (Input.GetKeyDown(KeyCode.P)) {
				buttonPauseClicked();
			}

			if (gameState ==	GameState.kGameIntro) {
				if (Input.GetKeyDown("r")) {
					StartCoroutine(setStateToStart());
				}
			}

			else if (gameState == GameState.kGamePlay) {
				if (Input.GetKeyDown("r")) {
					reThrow();
				}
				if (Input.GetKeyDown("a") && cam.targetPlayer.isNotSleep == false) {
					cam.targetPlayer.setEnable();
				}
				if (_numArrow == MAXARROW) {
					Destroy(_listArrow.Dequeue().gameObject);
					_numArrow --;
				}
				// Keyboard Input
				if (cam.targetPlayer.isNotSleep == true) {
				}
				else {
					_hori = Input.GetAxis("Horizontal") / 10f;
					if (_hori != 0) {
						cam.targetPlayer.setRotation(_hori);
					}
				}
				
				// Touch Input
				int fingerCount = Input.touchCount;
				if (fingerCount > 0) {
					_isStationary = false;
					_isSwipe = false;
					foreach (Touch touch in Input.touches) {
						switch (touch.phase) {
						case TouchPhase.Began: 
							_posYBegan = touch.position.y;
							_startTimeSwipe = Time.time;
							break;
						case TouchPhase.Moved:
							if (_isStationary == true) {
								break;
							}
							_isSwipe = true;
							float swipeDuration = Time.time - _startTimeSwipe;
							float swipeDistanceY = touch.position.y - _posYBegan;
							if (swipeDuration < _maxTimeSwipe && swipeDistanceY > _minDistanceSwipe) {
								cam.targetPlayer.setEnable();
							}
							break;
						case TouchPhase.Stationary:
							if (_isSwipe == true) {
								break;
							}
							_isStationary = true;
							if (touch.position.x < (Screen.width * 0.45f)) {
								_rotateValue += 0.005f;
								cam.targetPlayer.setRotation(-_rotateValue);
							}
							else if (touch.position.x > (Screen.width * 0.55f)) {
								if (touch.position.x > buttonThrow.transform.position.x - 5 &&
								    touch.position.y < buttonThrow.transform.position.y + 5) {
									break;
								}
								_rotateValue += 0.005f;
								cam.targetPlayer.setRotation(_rotateValue);
							}
							break;
						case TouchPhase.Canceled:
							break;
						case TouchPhase.Ended:
							_rotateValue = 0.1f;
							break;
						}
					}
				}
			}
		}
	}
}
