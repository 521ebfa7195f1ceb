/*
 * Finishes a level when the player parks in this trigger. Parking only counts in the InGame state,
 * with no stops left, and only once. A fill image grows over 2 seconds of staying inside, and
 * leaving resets it. When the fill is full, the bus snaps to this object's position and rotation,
 * the gameplay UI is hidden and the brake is applied. The animated camera is shown, except on
 * level 8. 5 seconds later the brake is released, and one second after that
 * GameManager.CheckLevelEnd runs and this object turns itself off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndPointCollision : MonoBehaviour {

	private GameManager GM;
	private UIManager UI_Manager;
	private UIControllerEdy UI_Controller;
	public GameObject parkingImage;

	/// <summary>
	/// Once set, OnTriggerStay ignores the player, so the finishing sequence starts only once.
	/// </summary>
	private bool isDone;
	private float curr_time;
	private int LastCamPos, lstManNum;
	private GameObject AnimatedCam, MAN;
	// Use this for initialization
	void Start () 
	{
		GM=GameObject.Find("GameManager").GetComponent<GameManager>();
		parkingImage = GM.parkingImage;
		UI_Manager = GameObject.Find("UIManager").GetComponent<UIManager>();
		UI_Controller = GameObject.Find("MAIN").GetComponent<UIControllerEdy>();
		AnimatedCam = GM.AnimatedCam;
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnTriggerEnter(Collider ColObj)
	{
		if(ColObj.tag == "Player")
		{
			parkingImage.GetComponent<Image>().fillAmount = 0;
			parkingImage.SetActive(true);
		}
	}
	void OnTriggerStay(Collider ColObj)
	{
		if(ColObj.tag == "Player" && GM.gameState == GameManager.GameState.InGame && GM.StopsCount <= 0 && !isDone)
		{
			print("LEVELSUCESSSCHECKKK");
			// The fill is curr_time/2, so 1 second inside shows 0.5. Past 2 seconds, curr_time is
			// clamped to 2, giving a fill of exactly 1.
			if(curr_time <= 2)
			{
				curr_time +=Time.deltaTime;
				parkingImage.GetComponent<Image>().fillAmount= curr_time/2;
			}
			else
			{
				curr_time = 2;
				parkingImage.GetComponent<Image>().fillAmount= curr_time/2;
				parkingImage.SetActive(false);
				isDone = true;
				GM.Bus.transform.position = gameObject.transform.position;
				GM.Bus.transform.rotation = gameObject.transform.rotation;
				UI_Manager.DisableGamePlayUI();
				UI_Controller.isBrake(true);
				if(GM.CurrentLevelNum != 8)
					AnimatedCam.SetActive(true);
				StartCoroutine("StartAnimations");
			}
		}
	}
	void OnTriggerExit(Collider colobj)
	{
		if(colobj.tag == "Player")
		{
			curr_time = 0;
			parkingImage.GetComponent<Image>().fillAmount = curr_time;
			parkingImage.SetActive(false);
		}
	}

	/// <summary>
	/// Loads the named prefab from Resources after the given delay. It places the prefab at the
	/// bus's second child, freezes its Rigidbody, sets the animator Speed to 1 and destroys it
	/// after 4 seconds.
	/// </summary>
	IEnumerator MakeMan1(string manObject,float time)
	{
		yield return new WaitForSeconds(time);
		GameObject Man1 = null;
		Man1 = Instantiate(Resources.Load(manObject)) as GameObject;
		MAN = Man1;
		Man1.transform.position = GM.Bus.transform.GetChild(1).position;
		Man1.transform.rotation = GM.Bus.transform.GetChild(1).rotation;	

		if(Man1.GetComponent<Rigidbody>().constraints != RigidbodyConstraints.FreezeAll)
		Man1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		
		Man1.GetComponent<Animator>().SetFloat("Speed",1);
		Destroy(Man1,4);
	}
	
	IEnumerator StartAnimations()
	{
		yield return new WaitForSeconds(4f);
		StartCoroutine("ChangeCam");
	}
	IEnumerator ChangeCam()
	{
		yield return new WaitForSeconds(1f);
		UI_Controller.isBrake(false);
		yield return new WaitForSeconds(1f);
		GM.CheckLevelEnd();
		gameObject.SetActive(false);
	}

	IEnumerator BrakeBus()
	{
		yield return new WaitForSeconds(0.2f);
		UI_Controller.isBrake(true);
	}
}
