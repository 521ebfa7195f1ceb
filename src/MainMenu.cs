/*
 * Runs the main menu scene. Start restores the time scale, turns sound on, starts the idle
 * animations, and either starts the background music or fades it up. currentScreen ("Main",
 * "Modes", "Levelselect") drives BackBtnPressed, and canPressBack stays false until a tween's
 * finish calls EnableBack. Choosing a difficulty and then a level runs a chain of tween callbacks
 * and timed waits that ends in a scene load. The choices are handed on through GeneratePrisoners
 * and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using GSSAndroidInApp;
using UnityEngine.UI;
using System.Security.Policy;

public class MainMenu : MonoBehaviour {


		public static bool backFromGame = false;

		public GameObject logo;
		public GameObject SoundBtn;
        public GameObject MusicBtn;
		public GameObject settingsPopup;
		public Sprite[] SoundText;
		AudioSource btnTap;
		public GameObject Indicators;
		int lstManNum;
		GameObject MAN;
		public GameObject ManStartPos;
		public GameObject feedbackPopup;
		
		bool feedbackShow;

		public GameObject[] buttons;

		public GameObject Loading;

		public GameObject LevelSelection;

		public GameObject modeSelection;

		public GameObject player;
		public GameObject Prisoner;

		string currentScreen ="Main";

		public GameObject CrosspromoImage;

		static bool canShowFeedback;

		public Image BlackImage;


		bool canMoveSplash = true;

		public GameObject BgSound;

		public GameObject SplashBtnParent;
		public GameObject SettingBtnParent;

		EventDelegate SplashMoveFwd;
		EventDelegate SettingMoveFwd;

		bool canMoveSetting;

		bool canPressBack;

		GameObject[] LevelButtons;
		int UnlockedLevel;
		public GameObject LevelBtnParent;

		// Use this for initialization

		void Start ()
		{
				Time.timeScale = 1;

			// Both delegates are built once and kept, so the same instance added to onFinished can
			// later be passed to RemoveOnFinished.
			SettingMoveFwd = new EventDelegate(this,"SettingBtnMovementFwd");
			SplashMoveFwd = new EventDelegate(this,"SplashBtnMovementFwd");

				// The black overlay becomes transparent almost at once; MovePlayer fades it back
				// to opaque before the scene change.
				BlackImage.CrossFadeAlpha(0f, 0.01f, true);

				PlayerPrefs.SetInt ("LevelSelected", 1);
				LevelButtons = new GameObject[8];

				Time.timeScale = 1;

			// Sound is switched on each time the menu opens and replaces any saved off setting, so
			// the check below takes its sound-on branch.
			PlayerPrefs.SetInt("Sound",1);

				btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();


		player.GetComponent<Animator> ().SetBool ("Attack1", true);
		Prisoner.GetComponent<Animator> ().SetBool ("GettingHit", true);


				GssAdSdk.TenlogixAds.logScreen ("Main Menu");
				if (GameObject.Find ("BGsound") != null) {
						GameObject.Find ("BGsound").transform.position = GameObject.Find ("Main Camera").transform.position;
				}

				if (PlayerPrefs.GetInt ("Sound") == 1) {


						if (GameObject.Find ("BGsound") != null) {

								// If the music is not playing, it starts. If it is already
								// playing, a TweenVolume raises it from 0.2 to 1 over 1.5 s, and
								// RemoveTweenVol deletes that tween after 1 s.
								if (GameObject.Find ("BGsound").GetComponent<AudioSource> ().isPlaying == false) {
										GameObject.Find ("BGsound").GetComponent<AudioSource> ().Play ();
								} else {
										GameObject.Find ("BGsound").AddComponent<TweenVolume> ();
										GameObject.Find ("BGsound").GetComponent<TweenVolume> ().from = 0.2f;
										GameObject.Find ("BGsound").GetComponent<TweenVolume> ().to = 1.0f;
										GameObject.Find ("BGsound").GetComponent<TweenVolume> ().duration = 1.5f;
										GameObject.Find ("BGsound").GetComponent<TweenVolume> ().PlayForward ();
										StartCoroutine ("RemoveTweenVol");
								}

                                // SoundText[1] is the on sprite and SoundText[0] the off sprite,
                                // here and in both toggle methods.
                                SoundBtn.GetComponent<Image> ().overrideSprite = SoundText [1];
		}
		
	} else {
				SoundBtn.GetComponent<Image> ().overrideSprite = SoundText [0];
										
								if (GameObject.Find ("BGsound") != null) {
										GameObject.Find ("BGsound").GetComponent<AudioSource> ().Stop ();
								}
						}
		AlternateAdCall.CallInterstitialAd ("MainMenu");
        // The back button stays blocked until a tween's finish calls EnableBack.
        canPressBack = false;

		if (backFromGame) {
						backFromGame = false;
		}

		}

    /// <summary>
    /// EventDelegates call this by name from tween onFinished lists, and it is the only place that
    /// sets canPressBack back to true.
    /// </summary>
    void EnableBack()
    {
        canPressBack = true;
    }

	/// <summary>
	/// Indicators flips every 0.5 s, and the coroutine restarts itself by name, so it blinks until
	/// it is stopped.
	/// </summary>
	IEnumerator ToggleIndicators ()
	{
				yield return new WaitForSeconds (0.5f);
				Indicators.SetActive (!(Indicators.activeSelf));
				StartCoroutine ("ToggleIndicators");
		}

	IEnumerator RemoveTweenVol ()
	{
		yield return new WaitForSeconds (1f);
		// BGsound is looked up again here, so if that object is gone after the wait, the lookup
		// returns null and this line throws.
		Destroy (GameObject.Find ("BGsound").GetComponent<TweenVolume> ());
	}

		void Update ()
		{
		}

		//play button clicked
		public void PlayBtnPressed ()
		{	
            canPressBack = false;
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}

				if (GameObject.Find ("BGsound") != null) {
						GameObject.Find ("BGsound").transform.parent = null;
				}
				Loading.SetActive (true);

				Application.LoadLevel ("LevelSelection");
		}


	/// <summary>
	/// After a 1 s wait this brings in either the mode items ("mode") or the level panel ("level"),
	/// and each tween it plays gets an EnableBack callback.
	/// </summary>
	IEnumerator EnableModes(string param)
	{
						canPressBack = false;
		yield return new WaitForSeconds (1);
		if (param == "mode") {
						foreach (Transform item in modeSelection.transform) {
								{
										item.GetComponent<TweenPosition> ().PlayForward ();
										item.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
								}
						}
		}
		if (param == "level") {
			LevelSelection.GetComponent<TweenPosition> ().PlayForward ();
						LevelSelection.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
			// The difficulty's name is the PlayerPrefs key for its unlock count; for example, Easy
			// reads the key "Easy".
			CheckUnlockedLevels(GeneratePrisoners.currentGameLevel.ToString());

		}

	}

	//rate the game
	public void RateBtnPressed ()
		{
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.breakoutmission.prisonescape");
		}

		//not now pressed
		public void NotNowPressed ()
		{
	
				feedbackShow = false;
				feedbackPopup.GetComponent<TweenScale> ().PlayReverse ();

				foreach (GameObject btn in buttons) {

						btn.SetActive (true);
				}

				PlayerPrefs.SetInt ("FeedbackCount", 0);
		}

		//more games
		public void MoreGameBtnPressed ()
		{
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		}

		//sound button is pressed
		public void SoundBtnPressed ()
		{
				// The tap plays before the toggle, so switching sound off still clicks once.
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}


				// A missing Sound key counts as on here, so the first press turns sound off.
				if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
						PlayerPrefs.SetInt ("Sound", 0);
						SoundBtn.GetComponent<Image> ().overrideSprite = SoundText [0];


				} else {
						PlayerPrefs.SetInt ("Sound", 1);
						SoundBtn.GetComponent<Image> ().overrideSprite = SoundText [1];
				}
		}

        public void MusicBtnPressed() {
            // This click depends on the Music key, not Sound. With no Music key saved, this test
            // reads 0 and skips the click, while the next test reads 1 and turns music off.
            if (PlayerPrefs.GetInt("Music") == 1) {
                btnTap.Play();
            }


            if (PlayerPrefs.GetInt("Music", 1) == 1) {
                PlayerPrefs.SetInt("Music", 0);
				MusicBtn.GetComponent<Image> ().overrideSprite = SoundText [0];
				BgSound.GetComponent<AudioSource>().Stop();


            } else {
                PlayerPrefs.SetInt("Music", 1);
				MusicBtn.GetComponent<Image> ().overrideSprite = SoundText [1];
				BgSound.GetComponent<AudioSource>().Play();
            }
        }

    //Mode selection
    public void ModeSelect(GameObject sender)
    {
        canPressBack = false;

                if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}

		currentScreen = "Levelselect";

		print(sender.name);

		// Child names "easy", "medium" and "hard" pick the difficulty; any other name keeps the
		// previous one.
		switch (sender.name) {
		case "easy":
			GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Easy;
			break;
		case "medium":
			GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Medium;
					break;
		case "hard":
			GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Hard;
					break;
				}
		
		foreach (Transform item in modeSelection.transform) {
						item.GetComponent<TweenPosition> ().PlayReverse ();
						item.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
				}

				// The coroutine is started by name, so the string "level" is passed to it as its
				// argument.
				StartCoroutine ("EnableModes", "level");
			
    }

	//select the level
	public void LevelSelected (int sender)
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		GssAdSdk.TenlogixAds.destroyBanners ();
		CrosspromoImage.SetActive(false);
		// buttons must hold at least five entries for this index.
		buttons [4].GetComponent<TweenPosition> ().PlayReverse ();

		// The chosen number travels only through this PlayerPrefs key, because ChangeLevel always
		// loads the same scene.
		PlayerPrefs.SetInt ("LevelSelected", sender);

		EnablePlayer ();
	}

	void EnablePlayer()
		{
				LevelSelection.GetComponent<TweenPosition> ().PlayReverse ();
				// RemoveTween runs once the level panel has finished sliding out, and it starts
				// MovePlayer.
				LevelSelection.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "RemoveTween"));
		}

	public void RemoveTween()
	{
		print ("inside");
		StartCoroutine (MovePlayer ());



	}

	/// <summary>
	/// The sequence is: the camera FOV tween starts, 1.5 s later both characters start moving, 2 s
	/// later a 2 s fade to black begins, and 2.5 s after that the scene loads, about 6 s in all.
	/// </summary>
	IEnumerator MovePlayer ()
	{
				Camera.main.GetComponent<TweenFOV> ().PlayForward ();
				yield return new WaitForSeconds (1.5f);
				player.GetComponent<NavAgentMove> ().enabled = true;
				Prisoner.GetComponent<Animator> ().SetBool ("Yelling", false);
				Prisoner.GetComponent<NavAgentMove> ().enabled = true;
				yield return new WaitForSeconds (2f);
				BlackImage.CrossFadeAlpha (1, 2f, true);
				yield return new WaitForSeconds (2.5f);

				ChangeLevel ();
		}

	void ChangeLevel ()
	{
				Loading.SetActive (true);
				Application.LoadLevel("Level1New");
	}

	public void settingsBtnPressed(){
		// canMoveSplash blocks repeat presses until SettingBtnMovementFwd resets it. The splash
		// buttons play backwards, and when the first one finishes, SettingMoveFwd brings the
		// settings buttons in.
		if (canMoveSplash) {
			canMoveSplash = false;
			SplashBtnParent.transform.GetChild (0).GetComponent<TweenPosition> ().onFinished.Add(SettingMoveFwd);
			SplashBtnMovementRvr ();
		}
	}

	public void settingQuit(){

		if (canMoveSetting) {	
			canMoveSetting = false;
			SettingBtnParent.transform.GetChild (0).GetComponent<TweenPosition> ().onFinished.Add(SplashMoveFwd);
			SettingBtnMovementRvr ();
		}
	}

	void SplashBtnMovementFwd(){
		foreach (TweenPosition btn in SplashBtnParent.GetComponentsInChildren<TweenPosition>()) {
			btn.PlayForward ();
		}
		// The hook is removed so that later finishes of the settings button's tween do not bring
		// the splash buttons back again.
		SettingBtnParent.transform.GetChild(0).GetComponent<TweenPosition>().RemoveOnFinished(SplashMoveFwd);
	}

	void SplashBtnMovementRvr(){
		foreach (TweenPosition btn in SplashBtnParent.GetComponentsInChildren<TweenPosition>()) {
			btn.PlayReverse ();
		}
	}

	void SettingBtnMovementFwd(){
		foreach (TweenPosition btn in SettingBtnParent.GetComponentsInChildren<TweenPosition>()) {
			btn.PlayForward ();
		}
		// Both guards reopen here. canMoveSetting starts false, so settingQuit does nothing until
		// the settings buttons have been brought in once.
		canMoveSplash = true;
		canMoveSetting = true;
		SplashBtnParent.transform.GetChild(0).GetComponent<TweenPosition>().RemoveOnFinished(SettingMoveFwd);
	}

	void SettingBtnMovementRvr(){
		foreach (TweenPosition btn in SettingBtnParent.GetComponentsInChildren<TweenPosition>()) {
			btn.PlayReverse ();
		}
	}

	void callAds()
	{
		AlternateAdCall.CallInterstitialAd ("MainMenu");
	}

	public void BackBtnPressed(GameObject backBtn)
	{
		// Presses are ignored until EnableBack has run since the last back press or screen change.
		if (!canPressBack) {
			return;
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		
		canPressBack = false;

		// From "Modes" the menu returns to "Main": the logo and first three buttons come back, and
		// the mode items and the back button leave. From "Levelselect" it returns to "Modes". On
		// "Main" no tween runs.
		if (currentScreen == "Modes") {
			currentScreen = "Main";
			AlternateAdCall.CallInterstitialAd ("MainMenu");
			logo.GetComponent<TweenPosition> ().PlayForward ();
			logo.GetComponent<TweenRotation> ().PlayForward ();

						foreach (Transform item in modeSelection.transform) {
								{
										item.GetComponent<TweenPosition> ().PlayReverse ();
										item.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
								}
						}

						for (int i=0; i<3; i++) {
								buttons [i].GetComponent<TweenPosition> ().PlayForward ();
						}
						buttons [2].GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));

			backBtn.GetComponent<TweenPosition> ().PlayReverse ();
		} else if (currentScreen == "Levelselect") {
			GssAdSdk.TenlogixAds.destroyBanners ();
					currentScreen = "Modes";
			LevelSelection.GetComponent<TweenPosition> ().PlayReverse ();
						LevelSelection.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
						
						foreach (Transform item in modeSelection.transform) {
								{
										item.GetComponent<TweenPosition> ().PlayForward ();
										item.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
								}
						}

		}
	}

		/// <summary>
		/// The unlocked count is read from the key named by Param (default 1), and eight buttons
		/// are set from it. With 3, buttons 1 to 3 are active with their "unlock" overlay hidden,
		/// and 4 to 8 are disabled with it shown. LevelBtnParent needs at least eight children,
		/// each with an "unlock" child.
		/// </summary>
		void CheckUnlockedLevels(string Param)
		{
				UnlockedLevel = PlayerPrefs.GetInt (Param, 1);
				for (int i=0; i< 8; i++) {
						
						LevelButtons [i] = LevelBtnParent.transform.GetChild (i).gameObject;
						if (i + 1 <= UnlockedLevel) {
								LevelBtnParent.transform.GetChild (i).gameObject.GetComponent<Button> ().interactable = true;
								LevelBtnParent.transform.GetChild (i).transform.FindChild ("unlock").gameObject.SetActive (false);
						} else {
								LevelBtnParent.transform.GetChild (i).gameObject.GetComponent<Button> ().interactable = false;
								LevelBtnParent.transform.GetChild (i).transform.FindChild ("unlock").gameObject.SetActive (true);
						}
				}
		}
}
