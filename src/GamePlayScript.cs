using UnityEngine;

/// <summary>
/// The train levels' play on object "GamePlay Script".
/// </summary>
public class GamePlayScript : MonoBehaviour {

	public GameObject LevelFailPanel;

	public void levelFail()
	{
		LevelFailPanel.SetActive (true);
	}
}
