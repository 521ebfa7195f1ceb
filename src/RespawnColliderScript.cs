/*
 * Restarts the level through the UIManager's restart handler whenever the player enters this
 * trigger.
 */
using UnityEngine;

public class RespawnColliderScript : MonoBehaviour {
	void Start () {

	}

	void Update () {

	}

	void OnTriggerEnter(Collider colObj){

		if (colObj.tag == "Player"){
			GameObject.Find("UIManager").GetComponent<UIManager>().RestartBtnPressed();

		}
	}
}
