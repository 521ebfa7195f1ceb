/*
 * When a collider named Helicopter leaves this trigger, the black image fades in over 3 seconds.
 * The unlocked level is raised to 3, and the level success screen appears 2 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeliOutScript : MonoBehaviour {

	public UIManager UI_Manager;
	public Image blackImage;

	// Use this for initialization
	void Start () {

		// Fades the black image to transparent almost at once when the scene starts.
		blackImage.CrossFadeAlpha(0,0.1f,true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider colObject)
	{
		if(colObject.name == "Player")
		{
		}
	}
	void OnTriggerStay(Collider colObject)
	{
		
	}
	void OnTriggerExit(Collider colObject)
	{
		if(colObject.name == "Helicopter")
		{
			blackImage.transform.SetSiblingIndex(1);
			blackImage.CrossFadeAlpha(1,3f,true);
			// A stored value of 1 or 2 becomes 3. A value of 4 or more stays as it is.
			if(PlayerPrefs.GetInt("UnlockedLevel" , 1) <= 3)
			{
				PlayerPrefs.SetInt("UnlockedLevel" , 3);
			}
			StartCoroutine(LevelSuccess());
		}
	}

	IEnumerator LevelSuccess()
	{
		yield return new WaitForSeconds(2f);
		UI_Manager.ShowLevelSuccess();
	}
}
