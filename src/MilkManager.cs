/*
 * The milk shop. A vehicle parked in its trigger below speed 4 loads bottles until
 * MilkBottles_Required is reached. The player standing in it drains the tank gauge, in one stretch
 * on build index 1 or in three timed stages on index 3. The static emptyCount, bumped by Delay
 * three seconds after each stage, selects the stage, and rate is shared by filling and draining.
 * FixedUpdate mirrors the bottle count and deliveries on the HUD.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MilkManager : MonoBehaviour {
	public bool isFilled;
	public bool isEmpty;
	public float MilkBottles_Required;
	public int MilkBottles_Current;
	public int DropPointsLeft;
	/// <summary>
	/// Static, so shared by every MilkManager; Start resets it to 0 on each load.
	/// </summary>
	public static int emptyCount;
	public GameObject HouseDropPoints;
	public GameObject ShopDropPoints;
	private GameObject MilkLeft_Text;
	public GameObject HousesLeft_Text;
	public GameObject MilkFill_Slider;
	public GameObject TankFill_Slider;
	public float rate;
	public float ttime;

	void Start () {
		emptyCount = 0;
		rate = 0;
		MilkLeft_Text = GameObject.Find("MilkBottleNum") as GameObject;
		MilkFill_Slider = GameObject.Find("FillSlider") as GameObject;
		HousesLeft_Text = GameObject.Find("DropPoints_Num") as GameObject;
	}

	void OnTriggerStay(Collider collide)
	{
		if(collide.gameObject.tag=="Vehicle" && !isFilled){
		
			if(collide.gameObject.rigidbody.velocity.magnitude<4){
				FillMilkShop();

			}
		}
		
		if(collide.gameObject.tag=="Player"){
			EmptyMilkTanker();
			
		}
	}

	/// <summary>
	/// Hides the gauge if the vehicle leaves before the shop is full; the bottles already loaded
	/// stay counted.
	/// </summary>
	void OnTriggerExit(Collider collide) {
		if(collide.gameObject.tag=="Vehicle" && !isFilled){
			MilkFill_Slider.SetActive(false);
		}
	}

	IEnumerator Delay(){
		yield return new WaitForSeconds(3);
		emptyCount= emptyCount + 1;
		Debug.Log(emptyCount);
	}

	public void EmptyMilkTanker(){
		
			rate = rate + Time.deltaTime;
		if (Application.loadedLevel == 1){
			TankFill_Slider.GetComponent<Image>().fillAmount = Mathf.Lerp(1,0, rate/10);
		}
		
		// Level 3 drains in three stages of 5 s each: 1 to 0.7, 0.7 to 0.3, then 0.3 to 0. Which
		// stage runs depends on emptyCount; rate starts again from 0 for the next stage.
		if (Application.loadedLevel == 3){
		if (emptyCount == 0){
			TankFill_Slider.GetComponent<Image>().fillAmount = Mathf.Lerp(1,0.7f, rate/5);
				if (TankFill_Slider.GetComponent<Image>().fillAmount == 0.7f && renderer.collider) {
				gameObject.collider.enabled = false;
				StartCoroutine("Delay");
				// Restarting rate lets the next stage lerp from its own start value.
				rate = 0;
				}
		}
		if (emptyCount == 1){
				TankFill_Slider.GetComponent<Image>().fillAmount = Mathf.Lerp(0.7f,0.3f, rate/5);
				if (TankFill_Slider.GetComponent<Image>().fillAmount == 0.3f && renderer.collider) {
				gameObject.collider.enabled = false;
				StartCoroutine("Delay");
				rate = 0;
				}
		}
		if (emptyCount == 2){
				TankFill_Slider.GetComponent<Image>().fillAmount = Mathf.Lerp(0.3f,0, rate/5);
				if (TankFill_Slider.GetComponent<Image>().fillAmount == 0 && renderer.collider) {
				gameObject.collider.enabled = false;
				}
		}
		
		}
		
		if (TankFill_Slider.GetComponent<Image>().fillAmount== 0 && renderer.collider) {			
			gameObject.collider.enabled = false;
			// Only build indices 2 and 4 win the level here.
			if (Application.loadedLevel == 2 || Application.loadedLevel == 4){
				GameObject.Find("GameManager").GetComponent<GameManager>().LevelSuccess();
			}	
		}
	}

	public void FillMilkShop() {
		MilkFill_Slider.SetActive(true);
		rate = rate + Time.deltaTime;
		MilkFill_Slider.GetComponent<Slider>().maxValue = MilkBottles_Required;
		// The factor is rate/Required, so one bottle loads per second: with 5 required, 3 s gives
		// value 3 and the shop is full at 5 s.
		MilkFill_Slider.GetComponent<Slider>().value = Mathf.Lerp(0,MilkBottles_Required, rate/MilkBottles_Required);
		// Truncated, so a slider value of 2.9 counts as 2 bottles.
		MilkBottles_Current = (int)MilkFill_Slider.GetComponent<Slider>().value;
		if (MilkBottles_Current == MilkBottles_Required) {
			isFilled = true;
			renderer.enabled = false;
			MilkFill_Slider.SetActive(false);
		}
	}

	void FixedUpdate () {
		
		MilkLeft_Text.GetComponent<Text>().text = MilkBottles_Current.ToString();
		// Shows deliveries over the required count, such as 2/5.
		HousesLeft_Text.GetComponent<Text>().text = DropPointsLeft.ToString() + "/" + MilkBottles_Required.ToString();
		
	}
}
