/*
 * When canCollide is set and a Player-tagged object hits it, levels 1 to 3 play the EnterCar
 * animation, turn off gravity and the capsule collider, and start the "car2" animator under the
 * player's parent. On any other level the object destroys itself.
 */
using UnityEngine;

public class ManCollision : MonoBehaviour
{
	GameManager GM;

	public bool canCollide;
	// Use this for initialization
	void Start ()
				{
			GM	= GameObject.Find ("GameManager").GetComponent<GameManager>();
				}
	
	// Update is called once per frame
	void Update ()
				{
	
				}

		void OnCollisionEnter (Collision ColObj)
		{
		print (ColObj.gameObject.tag);
		if (canCollide && ColObj.gameObject.tag == "Player") {
						if (GM.CurrentLevelNum == 1 || GM.CurrentLevelNum == 2 || GM.CurrentLevelNum == 3) {

								gameObject.GetComponent<Animator> ().SetFloat ("Speed", 0);
								gameObject.GetComponent<Animator> ().SetBool ("EnterCar", true);
			
								rigidbody.useGravity = false;
								GetComponent<CapsuleCollider>().enabled= false;

								ColObj.transform.parent.transform.FindChild ("car2").GetComponent<Animator> ().enabled = true;
								ColObj.transform.parent.transform.FindChild ("car2").GetComponent<Animator> ().Play (0);
						} else {
								Destroy (gameObject);							
						}
				}
		}

		void OnTriggerEnter (Collider col)
		{


		}


}
