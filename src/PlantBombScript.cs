/*
 * Lets the player blow open a door. Entering with a bomb shows the push button, otherwise a
 * no-bomb notice. Pressing it disables this trigger, and two seconds later, if the player still
 * holds the bomb and was last seen inside, the bomb is planted and a countdown starts. FixedUpdate
 * ticks the countdown and, once it drops below zero, Blow shatters the door and its children
 * through their ExploderObject components.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlantBombScript : MonoBehaviour {
	public GameObject PushBtn;
	public GameObject plantedBomb;
	public GameObject Player;
	public GameObject DoorToExplode;
	public GameObject blowCamera;
	private bool isInside = false;
	public Text DoorCountDownText;
	public float doorCloseDelay = 15;
	public Text DunHaveBombText;
	private bool startTimer = false;
	public AudioSource blowSound;
	public AudioSource ticktocksound;
	private float countdown;

	void Start () {

	}

	void FixedUpdate () {
		if(startTimer){
			countdown -= Time.deltaTime;
			// Not zero-padded: 14.6 shows 00:15 but 9.4 shows 00:9.
			DoorCountDownText.text = "00:" + Mathf.RoundToInt(countdown).ToString();
			// startTimer is cleared before Blow, so Blow runs only once.
			if(countdown < 0){
				startTimer = false;
				Blow();
			}
		}
	}

	void OnTriggerEnter(Collider ColObj) {
		if(ColObj.tag == "Player"){
			if(Player.GetComponent<ActiveWeapon>().hasBomb){
				PushBtn.SetActive(true);
			} else{
				DunHaveBombText.gameObject.SetActive(true);
			}
		}
	}

	void OnTriggerStay(Collider ColObj) {
	if(ColObj.tag == "Player"){
				if(Player.GetComponent<ActiveWeapon>().hasBomb){

					isInside = true;
					PushBtn.SetActive(true);
					}
				}
			}

	void OnTriggerExit(Collider ColObj) {
		if(ColObj.tag == "Player"){
			if(Player.GetComponent<ActiveWeapon>().hasBomb) {
				isInside = false;
				PushBtn.SetActive(false);
				}
			}
		}
		
	public void PushBtnOpenDoor() {
		PushBtn.SetActive(false);
		// A disabled collider gets no further enter or stay calls, so the button is not shown
		// again.
		GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(PlantBomb());
	}

	IEnumerator PlantBomb() {
		yield return new WaitForSeconds(2);
		if(Player.GetComponent<ActiveWeapon>().hasBomb && isInside) {
			plantedBomb.SetActive(true);
			Player.GetComponent<ActiveWeapon>().PlantBomb();
			BlowBomb();
		}
	}

	void BlowBomb() {
		countdown = doorCloseDelay;
		DoorCountDownText.gameObject.SetActive(true);
		ticktocksound.gameObject.SetActive(true);
		startTimer = true;
	}

	void Blow(){
		blowSound.gameObject.SetActive(true);
		ticktocksound.gameObject.SetActive(false);
		DoorCountDownText.gameObject.SetActive(false);
		plantedBomb.SetActive(false);
		blowCamera.SetActive(true);
			// Children go first, then the door itself.
			foreach (Transform child in DoorToExplode.transform){
			ExplodeObject(child.gameObject);
		}
		ExplodeObject(DoorToExplode);
	}

	void ExplodeObject(GameObject obj)
	{
		// Objects without an ExploderObject are skipped.
		Exploder.ExploderObject ExploderScript = obj.GetComponent<Exploder.ExploderObject>();
		if (ExploderScript)
			ExploderScript.Explode(OnExplosion);
	}

	void OnExplosion(float time, Exploder.ExploderObject.ExplosionState state) {
		if(state == Exploder.ExploderObject.ExplosionState.ExplosionFinished){
		}
	}
}
