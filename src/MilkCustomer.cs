/*
 * A delivery point with two timed actions. While the player stands in its trigger it fills the
 * tank gauge over 10 seconds, then hands collision to the shop. While a vehicle sits in it below
 * speed 2 and the shop holds bottles, it counts a delivery after 3 seconds. Both timers share
 * rate, which never resets, so progress carries over between visits.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilkCustomer : MonoBehaviour {
	public bool isReceived;
	public GameObject MilkShop;
	public GameObject MilkDrop_Slider;
	public GameObject TankFill_Slider;
	public float rate;

	void Start() {
		MilkShop = GameObject.Find("MilkShop") as GameObject;
	}

	void OnTriggerStay(Collider collide){
		if (collide.gameObject.tag =="Vehicle"){
			Debug.Log(collide.gameObject.rigidbody.velocity.magnitude);
			if(collide.gameObject.rigidbody.velocity.magnitude < 2){
				MilkReceived();
			}
		}
		if (collide.gameObject.tag =="Player"){
			MilkTank_Fill();
		}

	}

	public void MilkTank_Fill(){

		TankFill_Slider.SetActive(true);
		gameObject.GetComponent<ParticleEmitter>().enabled = true;
		rate = rate + Time.deltaTime;
		// Mathf.Lerp clamps its factor, so fillAmount reaches exactly 1 once rate is 10 or more;
		// rate 4 gives 0.4.
		TankFill_Slider.GetComponent<Image>().fillAmount = Mathf.Lerp(0,1, rate/10);
		if (TankFill_Slider.GetComponent<Image>().fillAmount == 1 && gameObject.collider.enabled) {
			gameObject.GetComponent<ParticleEmitter>().emit = false;
			gameObject.collider.enabled = false;
			MilkShop.collider.enabled = true;
		}
	}

	public void MilkReceived(){
		if (MilkShop.GetComponent<MilkManager>().MilkBottles_Current >0) {
		MilkDrop_Slider.SetActive(true);
		rate = rate + Time.deltaTime;
		MilkDrop_Slider.GetComponent<Slider>().maxValue = 4;
		MilkDrop_Slider.GetComponent<Slider>().value = Mathf.Lerp(0,4, rate/3);
		
			// The renderer check lets each drop point count one delivery only, since the renderer
			// is switched off in the same step.
			if (MilkDrop_Slider.GetComponent<Slider>().value == 4 && gameObject.renderer.enabled) {		
				MilkShop.GetComponent<MilkManager>().DropPointsLeft=MilkShop.GetComponent<MilkManager>().DropPointsLeft+1;
				MilkShop.GetComponent<MilkManager>().MilkBottles_Current=MilkShop.GetComponent<MilkManager>().MilkBottles_Current-1;
				gameObject.renderer.enabled = false;
				gameObject.collider.enabled = false;
				MilkDrop_Slider.SetActive(false);
			
			if (MilkShop.GetComponent<MilkManager>().DropPointsLeft == MilkShop.GetComponent<MilkManager>().MilkBottles_Required) {
				GameObject.Find("GameManager").GetComponent<GameManager>().LevelSuccess();
			}	
			}
		}

	}

	void Update () {

	}
}
