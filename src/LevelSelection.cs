/*
 * Runs the level-selection scene. Start resets the current level, moves the background sound to
 * the camera, and enables level buttons from the saved unlock count or the bought-level list.
 * UnlockLevel spends coins to add a level to that list. A level button either loads its ship scene
 * at once or stores LeveltoLoad and isSelected, which NextBtnPressed reads before it loads a scene
 * two seconds later through LOADD.
 */
using System.Collections;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using GssAdSdk;


public class LevelSelection : MonoBehaviour, IuserInIcentivizedCallback
{
		public GameObject LevelBtnParent;
		GameObject[] LevelButtons;
		int UnlockedLevel;

		AudioSource btnTap;
		public GameObject loadingimage;
		public GameObject MainCamera;
		GameObject BGSound;
		int LeveltoLoad;


		public Texture[] selectedLevelTextures;
		public Text CoinsText;

		bool isSelected = false;
		public Text ObjText;
		static Text CoinSS = null;

		public static bool canCheckText = false;
		GameObject lastSelected;
		Texture lastSelectText;


		/// <summary>
		/// The label is copied into the static CoinSS before any Start runs, so Addcoins can
		/// refresh the coin text through it.
		/// </summary>
		void Awake ()
		{
				CoinSS = CoinsText;
			

		}


		// Use this for initialization
		void Start ()
		{


				// This is written every time the scene opens; NextBtnPressed may raise it
				// afterwards.
				PlayerPrefs.SetInt ("CurrentLevel", 1);

				
				Time.timeScale = 1;
				TenlogixAds.logScreen ("Level Selection");
		
				BGSound = GameObject.Find ("BGsound");
				if (BGSound != null) {
						BGSound.transform.position = MainCamera.transform.position;
				}
				btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();
				UnlockedLevel = PlayerPrefs.GetInt ("UnlockedLevel", 1);

				LevelButtons = new GameObject[10];

				for (int i=0; i<3; i++) {

						LevelButtons [i] = LevelBtnParent.transform.GetChild (i).gameObject;
						// Levels are unlocked in order: button i (0-based) is enabled when i+1 <=
						// UnlockedLevel, e.g. UnlockedLevel 2 enables the first two, or when the level was bought.
						if (i + 1 <= UnlockedLevel || UnlockLevelList.GetUnlockLevels ().Contains (i + 1)) {
								LevelBtnParent.transform.GetChild (i).gameObject.GetComponent<Button> ().interactable = true;
								LevelBtnParent.transform.GetChild (i).transform.FindChild ("Lockimage").gameObject.SetActive (false);
						} else {
								LevelBtnParent.transform.GetChild (i).gameObject.GetComponent<Button> ().interactable = false;
						}
				}
				AlternateAdCall.CallInterstitialAd ("LevelSelection");
				TenlogixAds.getBanner ("LevelSelection", 1, true);
								

		}
	
		// Update is called once per frame
		void Update ()
		{


		
		}
	
		/// <summary>
		/// Numbers 1 to 3 load their ship scene right away, for example 2 loads "Level2Ship". Any
		/// other number only shows the loading image and keeps LeveltoLoad for NextBtnPressed.
		/// </summary>
		public void LevelSelectBtnPressed (int levelObject)
		{
		TenlogixAds.destroyBanners ();

				isSelected = true;

				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}
				loadingimage.SetActive (true);
				LeveltoLoad = levelObject;
				print (LeveltoLoad);
		switch (LeveltoLoad) {
		case 1:
			Application.LoadLevel("Level1Ship");
			break;
		case 2:
			Application.LoadLevel("Level2Ship");
			break;
		case 3:
			Application.LoadLevel("Level3Ship");
			break;
		default:
					break;
				}
		}

		public void NextBtnPressed ()
		{
				// Nothing happens until a level button has set isSelected. For levels above 1,
				// CurrentLevel becomes LeveltoLoad + 2, so 4 gives 6, while level 1 keeps the 1
				// written in Start.
				if (isSelected) {
		TenlogixAds.destroyBanners ();
						if(LeveltoLoad >1)
						{
						print ("GREATER");
						PlayerPrefs.SetInt("CurrentLevel",LeveltoLoad+2);


						}
			loadingimage.SetActive (true);

						// Invoke finds LOADD by its name, so renaming that method breaks the
						// delayed load.
						Invoke ("LOADD", 2f);
				}
		}

		void LOADD ()
		{
				// Levels 1, 3 and 5 share one scene, and 2, 4 and 6 each have their own; any other
				// value loads nothing.
				if (LeveltoLoad == 1 || LeveltoLoad == 3 || LeveltoLoad == 5) {
						Application.LoadLevel ("scene for edy");
		} else if (LeveltoLoad == 2) {
			Application.LoadLevel("PlaneScene");
		} else if (LeveltoLoad == 4) {
			Application.LoadLevel("BoatScene");
		} else if (LeveltoLoad == 6) {
			Application.LoadLevel("Level3");
				}
		}



		//Back button
		public void BackBtnPressed ()
		{
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}
		TenlogixAds.destroyBanners ();
				Application.LoadLevel (0);




		}

		//unlock level
		public void UnlockLevel (GameObject levelObj)
		{
				// The cost is parsed from the "unlock/cost" label and the level number from the
				// button's name, so the button must be named like "3", and non-numeric text makes
				// int.Parse throw. Nothing changes when coins fall short.
				int cost = int.Parse (levelObj.transform.FindChild ("unlock").FindChild ("cost").GetComponent<Text> ().text);
		if (Currency.GetCoinAmount () >= cost) {
						levelObj.GetComponent<Button> ().interactable = true;
						levelObj.transform.FindChild ("unlock").gameObject.SetActive (false);
						Currency.UpdateCoins (cost, true); 
						CoinsText.text = Currency.GetCoinAmount ().ToString ();	
			UnlockLevelList.AddNewLeveltoList (int.Parse (levelObj.name));
				}
				
		}


		public void CallVdoAd ()
		{
		}



		public void incentivizeUsers ()
		{
				// This reward callback adds 2500 coins and then reloads build index 0.
				Currency.UpdateCoins (2500, false); 

				Application.LoadLevel (0);
		}

		IEnumerator Addcoins ()
		{
				yield return new WaitForSeconds (5f);
				Currency.UpdateCoins (5000, false); 
				CoinSS.text = Currency.GetCoinAmount ().ToString ();	

			
		}

		public static void UpdateCoinsText ()
		{
				canCheckText = true;

				
		}


}
