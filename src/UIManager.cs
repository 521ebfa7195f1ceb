using UnityEngine;

/// <summary>
/// The ship levels' UI on object "UIManager": the gameplay UI, the radar camera, the weapon button, and the
/// success and fail panels that slide in.
/// </summary>
public class UIManager : MonoBehaviour {

	public GameObject GameplayUI;
	public GameObject RadarCam;
	public GameObject weaponBtn;
	public GameObject LevelSuccessPanel;
	public GameObject LevelFailPanel;

	public void EnableGamePlayUI()
	{
		GameplayUI.SetActive (true);
	}

	public void DisableGamePlayUI()
	{
		GameplayUI.SetActive (false);
	}

	public void ShowLevelSuccess ()
	{
		GameplayUI.SetActive(false);
		LevelSuccessPanel.GetComponent<TweenPosition> ().PlayForward ();
	}

	public void ShowLevelFail ()
	{
		GameplayUI.SetActive(false);
		LevelFailPanel.GetComponent<TweenPosition> ().PlayForward ();
	}

	/// <summary>
	/// A death slows time, so time runs at its normal rate again before the level reloads.
	/// </summary>
	public void RestartBtnPressed()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevelName);
	}
}
