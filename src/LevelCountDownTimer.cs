/*
 * Counts Level_clockTime down while allowTimer is on and shows it as mm:ss. Once it drops below 1,
 * it activates the helicopter move object and its text and hides checkPointtoDisable, a single
 * time. That check runs every frame even with the timer off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCountDownTimer : MonoBehaviour {

	public Text timerText;
	public float Level_clockTime;
	public bool allowTimer;

	public GameObject HeliMoveObject;
	public Text heliMoveText;

	private bool isDone;
	public GameObject checkPointtoDisable;
	// Use this for initialization
	void Start () {

		print("asd 12" + gameObject.name);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(allowTimer)
		{
			LevelTimer();
		} 
	
		if(Level_clockTime < 1 && ! isDone)
		{
			isDone = true;
			StartHeliMove();
		}
	}
	
	public void LevelTimer()
	{
		
		if (Level_clockTime > 0) 
		{
			Level_clockTime -= Time.deltaTime;
		} 
		
		// The cast applies before % and /, so 125.7 becomes 125 and shows 02:05.
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
		timerText.text = minutes.ToString("00")+":"+seconds.ToString("00");
	}

	void StartHeliMove()
	{
		heliMoveText.gameObject.SetActive(true);
		HeliMoveObject.SetActive(true);
		checkPointtoDisable.SetActive(false);
	}
}
