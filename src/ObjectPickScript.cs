/*
 * A pickup that reacts to its own tag when the player enters it. A MedKit restores health and is
 * destroyed, a Weapon equips weapon 3 and shows its button, and a Bomb is added to the player's
 * kit. Other tags do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectPickScript : MonoBehaviour {
	public UIManager UIM;
	public GameObject Player;
	public Text bombPickedText;

	void Start () {

	}

	void Update () {

	}

	void OnTriggerEnter(Collider colObj) {
		if(colObj.tag == "Player"){
			if(gameObject.tag=="MedKit"){
			colObj.GetComponent<HealthScript>().UpdateHealth(100);
			Destroy(gameObject);
		} else if (gameObject.tag == "Weapon") {
				colObj.GetComponent<ActiveWeapon>().SelectedWeapon(3);
				colObj.GetComponent<HeroCtrl>().StartCoroutine("NextWeapon");
				colObj.GetComponent<ActiveWeapon>().ShowWeapon();
				colObj.GetComponent<ActiveWeapon>().HasWeapon = true;
				UIM.weaponBtn.SetActive(true);
				gameObject.SetActive(false);
		} else if(gameObject.tag == "Bomb"){
			BombPicked();
		}
	}
	}

	void BombPicked(){
		bombPickedText.gameObject.SetActive(true);
		Player.GetComponent<ActiveWeapon>().BombPick();
		gameObject.SetActive(false);
	}
}
