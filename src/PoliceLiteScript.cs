/*
 * Flashes police lights in two alternating groups, the first two entries and then the rest, half a
 * second apart, repeating every second.
 */
using UnityEngine;
using System.Collections;

public class PoliceLiteScript : MonoBehaviour {
	public GameObject[] lights;

	void Start () {
		StartCoroutine("ONOFF");
	}

	IEnumerator ONOFF () {
			yield return new WaitForSeconds (0.5f);

				// Needs at least two entries in lights.
				for(int i=0; i<2; i++){
				StartCoroutine(RapidOnOff(lights[i]));
				}
					yield return new WaitForSeconds(0.5f);
					
				for(int i=2; i<lights.Length; i++){
				StartCoroutine(RapidOnOff(lights[i]));
				}
			StartCoroutine("ONOFF");
		}

	IEnumerator RapidOnOff(GameObject gameOb){
			// Four toggles 0.05 s apart leave each light as it started, after a short flicker.
			yield return new WaitForSeconds (0.05f);
			gameOb.SetActive(!gameOb.activeSelf);
			yield return new WaitForSeconds (0.05f);
			gameOb.SetActive(!gameOb.activeSelf);
			yield return new WaitForSeconds (0.05f);
			gameOb.SetActive(!gameOb.activeSelf);
			yield return new WaitForSeconds (0.05f);
			gameOb.SetActive(!gameOb.activeSelf);

	}



	void Update () {

	}
}
