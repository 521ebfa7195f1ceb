using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prisoners' settings on object "generatePrisons": the difficulty chosen in the menu, and the level chosen
/// there, which MainMenu stores in "LevelSelected" before it loads the one scene that serves every level.
/// </summary>
public class GeneratePrisoners : MonoBehaviour {

	public enum GameLevel
	{
		Easy,
		Medium,
		Hard
	}

	public static GameLevel currentGameLevel = GameLevel.Easy;

	public int prisonersCount;
	public bool CanDie = true;
	public Text PrisonerCountText;
	public int levelNumber;

	void Awake ()
	{
		levelNumber = PlayerPrefs.GetInt ("LevelSelected", 1);
	}
}
