/*
 * When a Player-tagged collider enters, it swaps the player for the helicopter with its camera,
 * controller and fly-away text. It destroys every Prisoner-tagged object, disables the listed
 * objects, and then turns this trigger off so the switch happens once.
 */
using UnityEngine;

public class HeliEnterScript : MonoBehaviour {

	public GameObject Player, HeliFlyObj ,RightController,PlayerCam,HeliCam ,FlyAwayText;
	public GameObject[] ObjectsToDisable;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider colObj)
	{
		if(colObj.tag == "Player")
		{
			Player.gameObject.SetActive(false);

			HeliCam.SetActive(true);
			HeliFlyObj.SetActive(true);
			RightController.SetActive(true);
			PlayerCam.SetActive(false);
			FlyAwayText.SetActive(true);

			foreach(GameObject i in GameObject.FindGameObjectsWithTag("Prisoner"))
			{
				Destroy(i);
			}
			foreach(GameObject disobj in ObjectsToDisable)
			{
				disobj.SetActive(false);
			}
			gameObject.SetActive(false);
		}
	}
}
