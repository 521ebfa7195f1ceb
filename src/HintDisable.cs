using UnityEngine;
using System.Collections;

public class HintDisable : MonoBehaviour {
	
	public float disableTime = 3;
	
	/// <summary>
	/// The timer restarts on every enable, so the hint hides disableTime seconds after each time it
	/// is shown.
	/// </summary>
	void OnEnable () 
	{
		StartCoroutine(Disable());
	}

	IEnumerator Disable()
	{
		yield return new WaitForSeconds(disableTime);
		gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
