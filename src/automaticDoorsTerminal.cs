/*
 * Opens the linked doors when a Player-tagged collider enters the trigger and closes them when it
 * leaves.
 */
using UnityEngine;

public class automaticDoorsTerminal : MonoBehaviour {

	public automaticDoors doors;

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			doors.Open();
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Player") {
			doors.Close();
		}
	}

}
