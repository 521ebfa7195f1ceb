/*
 * Runs a bank level as a sequence of cash pickup points followed by a drive-away point, and
 * handles the end panels, pause and scene changes. Awake gathers every child of CashPlacesParent,
 * hides them all and shows only the first. Each CashPlaceDone coroutine, started from elsewhere,
 * waits two seconds and then shows the next point or, once all are used, DriveCarPlace. Reaching
 * that point shows the success panel and a delayed interstitial ad, and the buttons play an
 * optional tap sound, restore Time.timeScale and load scenes by build index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BankGameManager : MonoBehaviour
{
	public GameObject Player;
	public GameObject CashPlacesParent;
	List<GameObject> CashPlaces;

	public GameObject LastCashPlace;
	int currentCashPlace;
	int CashPlacesCount;

	public GameObject DriveCarPlace;

	public GameObject GameplayUI;
	public GameObject LevelSuccessPanel;
	public GameObject LevelFailPanel;
	public GameObject PausePanel;

	AudioSource btnTap;

	public TweenPosition FirstDoorAnimation;
	public TweenRotation SecondDoorAnimation;

	// Use this for initialization
	void Awake()
	{
		if (GameObject.Find ("Player")) 
		{
				Player = GameObject.Find ("Player");
		} 
		if (!Player) 
		{
				print ("No Player Assigned");
		}

		if (GameObject.Find ("BtnTap"))
				btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();

		CashPlaces = new List<GameObject> ();

		// Iterating a Transform visits its direct children in hierarchy order, so that order sets
		// the sequence in which cash places appear.
		foreach (Transform _cashPlace in CashPlacesParent.transform) 
		{
			CashPlaces.Add (_cashPlace.gameObject);
			_cashPlace.gameObject.SetActive (false);
				
		}

		// With no children under CashPlacesParent the list is empty and this index throws.
		CashPlaces [0].SetActive (true);
		CashPlacesCount = CashPlaces.Count;
		print ("Total Cash Places: " + CashPlacesCount);
		DriveCarPlace.SetActive (false);
	}

	void Start()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Index and remaining count move together: with 3 places, the first call shows index 1 (count
	/// 2), the second shows index 2 (count 1), and the third leaves count 0 and shows
	/// DriveCarPlace. Earlier places are not hidden here.
	/// </summary>
	public IEnumerator CashPlaceDone()
	{
		yield return new WaitForSeconds (2);

		currentCashPlace ++;
		CashPlacesCount--;

		if (CashPlacesCount > 0)
			CashPlaces [currentCashPlace].SetActive (true);

		else
			DriveCarPlace.SetActive (true);
	}

	public void DrivePlaceReached()
	{
		ShowLevelSuccess ();
	}

	public void ShowLevelSuccess ()
	{
		GameplayUI.SetActive(false);
		LevelSuccessPanel.GetComponent<TweenPosition> ().PlayForward ();

		// Started by name; the two-second wait uses scaled time.
		StartCoroutine("ShowADSuccess");
	}
	
	public void ShowLevelFail ()
	{
		GameplayUI.SetActive(false);
		LevelFailPanel.GetComponent<TweenPosition> ().PlayForward ();
		StartCoroutine("ShowADFail");
	}

	IEnumerator ShowADSuccess()
	{
		yield return new WaitForSeconds (2);

		AlternateAdCall.CallInterstitialAd("LevelSuccess");
	}
	
	IEnumerator ShowADFail()
	{
		yield return new WaitForSeconds (2);
		
		AlternateAdCall.CallInterstitialAd("LevelFail");
	}

	public IEnumerator OpenFirstDoor()
	{
		yield return new WaitForSeconds (1.5f);
		
		print ("PLAY DOOR ANIMATION");
		FirstDoorAnimation.PlayForward ();
	}
	
	public IEnumerator OpenSecondDoor()
	{
		yield return new WaitForSeconds (1.5f);
		
		print ("PLAY SECONT DOOR ANIMATION");
		SecondDoorAnimation.PlayForward ();
		// The door's parent carries its own TweenRotation, played together with the door's so both
		// turn.
		SecondDoorAnimation.transform.parent.GetComponent<TweenRotation> ().PlayForward ();
	}

	public void PauseBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1 && btnTap)
		{
			btnTap.Play ();
		}

		// A timeScale of 0 also stalls every WaitForSeconds coroutine here, such as CashPlaceDone,
		// until ResumeBtnPressed sets it back to 1.
		Time.timeScale = 0;
		PausePanel.GetComponent<TweenPosition> ().PlayForward ();
		GameplayUI.SetActive (false);

		AlternateAdCall.CallInterstitialAd("Pause");
	}
	
	public void ResumeBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1 && btnTap)
		{
			btnTap.Play ();
		}

		Time.timeScale = 1;
		PausePanel.GetComponent<TweenPosition> ().PlayReverse ();
		GameplayUI.SetActive (true);
	}
	
	public void RestartBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1 && btnTap)
		{
			btnTap.Play ();
		}

		// timeScale is global and survives a scene load, so it is reset before reloading.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void NextBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1 && btnTap)
		{
			btnTap.Play ();
		}

		Time.timeScale = 1;
		// Stores 1 under "CurrentLevel" and loads build index 1.
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		Application.LoadLevel (1);
	}

	public void HomeBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1 && btnTap)
		{
			btnTap.Play ();
		}

		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public void EnableGamePlayUI()
	{
		GameplayUI.SetActive (true);
	}

	public void DisableGamePlayUI()
	{
		GameplayUI.SetActive (false);
	}
}
