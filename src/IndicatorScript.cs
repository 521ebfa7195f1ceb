using UnityEngine;
using System.Collections;

public class IndicatorScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Invoke("Blink", 0.5f);
	}
	/// <summary>
	/// Flips the object's active state every 0.5 seconds; an Invoke runs on while the object is
	/// inactive, so it comes back on.
	/// </summary>
	void Blink()
	{
		gameObject.SetActive(!gameObject.activeSelf);
		Invoke("Blink", 0.5f);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
