using UnityEngine;

/// <summary>
/// Tracks height above ground under this object to decide when it is lifted, when it has fallen,
/// and when it has finished on the end point.
/// </summary>
public class LiftObjectScript : MonoBehaviour
{

		GameManager GM;
		public	bool isLifted;
		float hitDistance;
		bool isDone;


		// Use this for initialization
		void Start ()
		{
				GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();

		}
	
		// Update is called once per frame
		void Update ()
		{

				RaycastHit hit;
				//Ray dburrent down for game mechanics.
				if (Physics.Raycast (transform.position, -transform.up, out hit)) {

						hitDistance = hit.distance;

				} else {
						// Nothing below: the object has fallen off the map.
						hit.distance = Mathf.Infinity;
				}


				Debug.DrawLine (transform.position, hit.point);

				// Between 3 and 6 units counts as lifted; it stays lifted until the gap drops
				// below 2, so 2 to 3 keeps the previous state.
				if (hit.distance > 3f && hit.distance < 6f) {
						isLifted = true;
						
				} else if (hit.distance < 2f && isLifted) {
						isLifted = false;
				}

		// A gap over 30 units, or no ground at all, is treated as a fall and fails the level while
		// play is still running.
		if (hit.distance > 30f)
		{
			isLifted = false;
			if(GM.gameState == GameManager.GameState.InGame)
			{
		    GM.LevelFailed();
		    }
		}

		}

		void OnTriggerStay (Collider colObj)
		{

				// Completes only once, and only when resting low (under 2.2) inside the end
				// trigger.
				if (colObj.tag == "EndPoint" && GM.gameState == GameManager.GameState.InGame && !isDone && hitDistance <2.2f) {


						isDone = true;
						GM.CheckLevelEnd ();
				}

		}



		void OnCollisionEnter (Collision collObj)
		{


		}


		void OnCollisionStay (Collision collobb)
		{

			if(collobb.gameObject.tag == "Player"  && GM.gameState == GameManager.GameState.InGame && !isDone)
			{
			// Player contact with more than 2.5 units of clearance marks the lifter as full.
			if(hitDistance > 2.5f )
			{
				GM.isLifterFull = true;

			}else
			{
				GM.isLifterFull = false;
			}

			}
		}

		
}
