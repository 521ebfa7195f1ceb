/*
 * Runs a two-lifter carousel. Left and right presses step currentLifterNum between 1 and 2, play
 * the panel animation, and show the lock and unlock-all controls when the "Lifter{n}Unlock" key is
 * 0 or missing. canPress blocks further steps until RemoveTween is called. Selecting an unlocked
 * lifter saves it as CurrentLifter and loads a scene, and a completed purchase sets the unlock
 * keys.
 */
using UnityEngine;
using System.Collections;
using GSSAndroidInApp;

public class LifterSelection : MonoBehaviour,IinAppPurchaseEvents
{

	public GameObject lifterPanel;
	public GameObject rightBtn;
	public GameObject leftBtn;
	public bool canPress = true;


	AudioSource btnTap;

	public GameObject lockImage;
	public GameObject unlockAll;

	public GameObject loadingimage;

	public GameObject[] indicators;

	private int currentLifterNum = 1;
	
	// Use this for initialization
	void Start () {

						GssAdSdk.TenlogixAds.logScreen ("Bus Selection");

		//Destroy all ads on this scene
		GssAdSdk.TenlogixAds.destroyBanners ();


				    btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();

		//To Unlock all lifter
		PlayerPrefs.SetInt ("Lifter1Unlock", 1);
						// Together with the Lifter1 write above, this marks both carousel lifters
						// unlocked each time the scene starts.
						PlayerPrefs.SetInt ("Lifter2Unlock", 1);

						if (GameObject.Find ("BGsound") != null) {
								GameObject.Find ("BGsound").transform.position = GameObject.Find ("Main Camera").transform.position;
						}

	}

	/// <summary>
	/// Every indicator flips every 0.5 s, and the coroutine restarts itself by name, so it keeps
	/// running until it is stopped with StopCoroutine("Blink").
	/// </summary>
	IEnumerator Blink ()
	{
				yield return new WaitForSeconds (0.5f);
				foreach (GameObject I in indicators) {
			I.gameObject.SetActive (!(I.gameObject.activeSelf));
				}
		StartCoroutine ("Blink");
	}

	
	// Update is called once per frame
	void Update () {
	
	}

	public void RightBtnPressed ()
	{
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}

		

		// The tap sound above plays even when canPress is false and the step is ignored.
		if (canPress) {
						canPress = false;
						leftBtn.SetActive (true);
						lifterPanel.GetComponent<Animator> ().SetBool ("Right", true);

						
						currentLifterNum += 1;

						if (PlayerPrefs.GetInt ("Lifter" + currentLifterNum + "Unlock", 0) == 0) {
								lockImage.SetActive (true);
				unlockAll.SetActive(true);
						} else {
								lockImage.SetActive (false);
				unlockAll.SetActive(false);
						}

						// 2 is the right end, so the right button is hidden there;
						// LeftButtonPressed hides the left button at 1.
						if (currentLifterNum == 2) {
								rightBtn.SetActive (false);
						}
				}
	}

	public void LeftButtonPressed ()
	{
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}


		if (canPress) {
						canPress = false;
						rightBtn.SetActive (true);

						lifterPanel.GetComponent<Animator> ().SetBool ("Left", true);

						
						currentLifterNum -= 1;

						if (PlayerPrefs.GetInt ("Lifter" + currentLifterNum + "Unlock", 0) == 0) {
								lockImage.SetActive (true);
				unlockAll.SetActive(true);
						} else {
								lockImage.SetActive (false);
				unlockAll.SetActive(false);
						}

						if (currentLifterNum == 1) {
								leftBtn.SetActive (false);

						}
				}

	}

	public void SelectBtnPressed ()
	{
				if (PlayerPrefs.GetInt ("Sound") == 1) {
						btnTap.Play ();
				}
		print (currentLifterNum);
		if (PlayerPrefs.GetInt ("Lifter" + currentLifterNum + "Unlock", 0) == 1) {
						PlayerPrefs.SetInt ("CurrentLifter", currentLifterNum);
			loadingimage.SetActive(true);
			// A CurrentLevel of 7 loads build index 4, and any other value loads index 3.
			if (PlayerPrefs.GetInt ("CurrentLevel") == 7) {
				Application.LoadLevel (4);
			}else{
				Application.LoadLevel (3);
			}
				}
	}

	/// <summary>
	/// This reopens the carousel for the next step and removes the panel's rotation tween.
	/// </summary>
	public void RemoveTween()
	{
		canPress = true;
		Destroy (lifterPanel.GetComponent<TweenRotation> ());
	}


	public void UnlockAllBtnPressed ()
	{
				GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem ("com.example.offroad.tourist.busdriver.unlockall", this);
	}

	/// <summary>
	/// The id is not checked, so any successful purchase marks lifters 1 to 3 unlocked.
	/// </summary>
	public void PurchaseSuccessful (string id)
	{
				print ("PPPPPPPS SSS S S S ");
				PlayerPrefs.SetInt ("Lifter1Unlock", 1);
				PlayerPrefs.SetInt ("Lifter2Unlock", 1);
				PlayerPrefs.SetInt ("Lifter3Unlock", 1);
				lockImage.SetActive (false);
		unlockAll.SetActive(false);
	}

}
