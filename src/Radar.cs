using UnityEngine;

/// <summary>
/// The player's radar: each spawned prisoner gets a blip that follows it.
/// </summary>
public class Radar : MonoBehaviour {

	public GameObject radarBlip;

	public void createRadarObjects(GameObject target)
	{
		GameObject blip = Instantiate (radarBlip, target.transform.position, Quaternion.identity) as GameObject;
		blip.transform.parent = target.transform;
		blip.SetActive (true);
	}
}
