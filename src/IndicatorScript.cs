using UnityEngine;
using System.Collections;

public class IndicatorScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Blink");
	}
	/// <summary>
	/// Flips the object's active state every 0.5 seconds; the next call starts from this same
	/// object.
	/// </summary>
	IEnumerator Blink()
	{
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(!gameObject.activeSelf);
		StartCoroutine("Blink");
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
