/*
 * Derails the train when it enters this trigger faster than a per-level limit. The train's joints
 * are destroyed, its spline motion stops and physics forces throw the cars. Time then slows to a
 * quarter and a fail camera takes over before the level-fail call. Start picks the limit from the
 * scene name, and changeDe_Rail_Limit_Value can override it afterwards.
 */
using UnityEngine;
using System.Collections;
public class De_Rail_Mechanics : MonoBehaviour {
	GameObject collidedObject;
	GameObject myCanvas;
	float currentTrainSpeed;
	[HideInInspector]
	public float deRailLimit = 20f;
	Rigidbody trainRigidBody;
	public GameObject mainCamera;
	private float torqueForce = 200f;

	void Start(){
		myCanvas = GameObject.Find("Canvas");
		if (Application.loadedLevelName == "Level3") {
			deRailLimit = 20f;
		}
		if (Application.loadedLevelName == "Level6") {
			deRailLimit = 25f;
		}
		if (Application.loadedLevelName == "Level7") {
			deRailLimit = 10f;
		}
		if (Application.loadedLevelName == "Level8") {
			deRailLimit = 20f;
		}
	}


	void Update(){

	}

	void OnTriggerEnter(Collider col){
		if(col.transform.root.tag == "Train"){
			collidedObject = col.transform.gameObject;

			trainRigidBody = collidedObject.GetComponent<Rigidbody>();
			currentTrainSpeed = collidedObject.GetComponent<SWS.splineMove>().getCurrentSpeed();

			// Strictly greater: on Level7 (limit 10) a speed of 10 passes but 10.5 derails.
			if (currentTrainSpeed > deRailLimit)
			{

				PlayerPrefs.SetString("trainDeRailed", "true");
				GameObject.Find ("Train Movement").GetComponent<AudioSource>().enabled = false;
				// Disabled so the level can no longer complete once the train has derailed.
				GameObject.Find("Level Complete Train Event").GetComponent<TrainLevelCompleteEvent>().enabled=false;
				// Removing every joint under the train lets the cars separate when the forces
				// below push them.
				CharacterJoint[] joints = GameObject.Find ("Train Full").GetComponentsInChildren<CharacterJoint>();
				foreach(CharacterJoint joints2 in joints)
				{
					Destroy (joints2);
				}
				myCanvas.SetActive(false);
				collidedObject.GetComponent<SWS.splineMove>().Stop();
				// Turning kinematic mode off hands the body to physics so the forces below can
				// move it.
				trainRigidBody.isKinematic = false;
				Rigidbody[] trainComponents = GameObject.Find("Train Full").GetComponentsInChildren<Rigidbody>();
				foreach(Rigidbody trainComponents1 in trainComponents){

					trainComponents1.AddRelativeForce(new Vector3(20, 12, -10) * (collidedObject.GetComponent<SWS.splineMove>().getCurrentSpeed() * torqueForce));
					trainComponents1.AddRelativeTorque(new Vector3(15, 10, 10) * torqueForce);
				}



				Time.timeScale = 0.25f;
				StartCoroutine(failedInTime());
			} 
		}
	}

	IEnumerator failedInTime()
	{
		gameObject.transform.FindChild("fail camera").GetComponent<Camera>().enabled = true;
		mainCamera.SetActive(false);

		// WaitForSeconds runs on scaled time, so at timeScale 0.25 this is about 12 real seconds.
		yield return new WaitForSeconds (3.0f);
		myCanvas.SetActive(true);
		GameObject.Find("GamePlay Script").GetComponent<GamePlayScript>().levelFail();

	}

	public void changeDe_Rail_Limit_Value(float a)
	{
		// A value set before Start runs is overwritten on the four levels Start names.
		deRailLimit = a;
	}
}
