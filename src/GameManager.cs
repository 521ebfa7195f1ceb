/*
 * Central level controller. Awake reads the level number from PlayerPrefs and picks the bus and
 * the level object, and Start selects the matching car in CarMain. The engine start switches to
 * InGame after 2 seconds and enables the gameplay UI. Each StopDone lowers StopsCount, and at zero
 * EndPoint is activated. EndPointCollision later calls CheckLevelEnd, which awards coins and shows
 * the success screen. Damage taken through ShowTrafficText can instead end the level as failed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Stops still to be served. StopDone lowers it, and when it reaches zero both EndPoint and
	/// CheckLevelEnd can proceed.
	/// </summary>
	public int StopsCount;
	public GameObject[] ForkLifters , Cars , Enviornments;
	public GameObject Truck;
	[HideInInspector]
	public GameObject 	Bus;
	public GameObject[] Levels;
	public GameObject StartPoint , EndPoint;
	public int CurrentLevelNum , CurrentForkLifterNum;
	private GameObject CurrentLevelObject;
	public bool isLifterFull, PickupLevel;
	private List<GameObject> objectsList;
	private bool pointToCar;
	private bool noFind;

	public Text CarCountText;

	public GameObject briefingPanel;
	public Texture[] BriefingPopups;
	public GameObject CameraMain;
	private bool MoveToEnd;
	public GameObject TrafficText;
	private UIControllerEdy UI_Controller;

	public GameObject SideCam, parkingImage, CamPos, currentCamTarget;
	public Animation BusDoor;
	public AudioSource EngineSound;
	public string gameoverTextGM;

	public enum GameState
	{
		None,
		InGame,
		LevelSuccess,
		LevelFail
	}
	public GameState gameState;

	public Light Directional;
	public GameObject busLights;

	private void PlayObjSound()
	{
		ObjectiveSound.Play();
	}

	public Slider damageSlider;

	public GameObject mapCity1, mapCity2, Map;
	public AudioSource dooropen,doorclose;

	private GameObject BGSound;
	public Material skybox1,skybox2;
	public GameObject Snow;
	/// <summary>
	/// Deactivates Ocean one second after being started.
	/// </summary>
	IEnumerator DisableOcean()
	{
		yield return new WaitForSeconds(1f);
		Ocean.SetActive(false);
	}
	IEnumerator RemoveTweenVol()
	{
		yield return new WaitForSeconds(1f);
		Destroy(BGSound.GetComponent<TweenVolume>());
	}

	public GameObject ItsManager, ItsSpawner;
	public GameObject AnimatedCam,timeBar;
	public GameObject[] LvlAnimationObjects;
	public AudioSource SirenSound;

	//CAR SELECTING
	public int carIndex;
	public List<GameObject> endpointsList;
	//OCEANS
	public GameObject Ocean;

	//Objective Sound
	public AudioSource ObjectiveSound;
	public AudioClip[] objSounds;

	private CarMain Car_Control;

	private int index;
	/// <summary>
	/// Results of GetClosestStop: index of the nearest entry in objectsList and its distance.
	/// </summary>
	private float currentMin = 1000;

	/// <summary>
	/// Linear scan for the nearest object to the bus. Starting from 1000 means an object 1000 or
	/// more units away is never picked, and then index keeps its previous value. The same happens
	/// with an empty list.
	/// </summary>
	void GetClosestStop()
	{	
		currentMin = 1000;
		
		float dist;
		for(int i=0;i<objectsList.Count;i++)
		{
			dist=Vector3.Distance(Bus.transform.position,objectsList[i].transform.position);
			if (dist<currentMin)
			{
				currentMin=dist;
				index=i;
			}
		}
	}
	public void StartAnimationDone()
	{
		// Both arrays are indexed by level minus one, so level 1 uses element 0.
		LvlAnimationObjects[CurrentLevelNum - 1].SetActive(false);
		briefingPanel.SetActive(true);
		
		CurrentLevelObject.SetActive(true);
		
	}
	/// <summary>
	/// After 3 seconds, plays the briefing panel's tween forward and enters the InGame state.
	/// </summary>
	public IEnumerator StartGame()
	{
		yield return new WaitForSeconds(3f);
		briefingPanel.GetComponent<TweenPosition>().PlayForward();
		gameState = GameState.InGame;
	}
	public void StartGamePressed()
	{
		gameState = GameState.InGame;
	}
	public void EngineStarted()
	{
		EngineSound.Play();
		StartCoroutine("StartActions");
	}
	/// <summary>
	/// Runs 2 seconds after the engine sound starts. It turns on every direct child of the bus
	/// named engineidle and zeroes the local CamPos transform. The map is shown on all levels
	/// except 5, 7 and 8.
	/// </summary>
	IEnumerator StartActions()
	{
		yield return new WaitForSeconds(2f);
		gameState = GameState.InGame;
		currentCamTarget = Bus;
		
		foreach(Transform Eng in Bus.transform)
		{
		if(Eng.name == "engineidle")
		{
		Eng.gameObject.SetActive(true);
		}
		}
		Bus.transform.FindChild("CamPos").localPosition = Vector3.zero;
		Bus.transform.FindChild("CamPos").localRotation = Quaternion.identity;

		GameObject.Find("UIManager").GetComponent<UIManager>().EnableGamePlayUI();

		if(CurrentLevelNum!=5 && CurrentLevelNum!=7 && CurrentLevelNum != 8)
		Map.SetActive(true);
		

	}

	/// <summary>
	/// Switches the light between 0.5 and 0 and flips the bus lights. Any intensity other than 0.5,
	/// such as 1, becomes 0.5.
	/// </summary>
	public void lightActions()
	{
		Directional.intensity=Directional.intensity==0.5f?System.Convert.ToSingle(0):System.Convert.ToSingle(0.5f);
		busLights.SetActive(!busLights.activeSelf);
		
	}	
	
	/// <summary>
	/// Takes the car controls from object "MAIN", the level that LevelSelection stored, and that level's car
	/// and objects, before any script reads them.
	/// </summary>
	void Awake()
	{
		Car_Control = GameObject.Find("MAIN").GetComponent<CarMain>();
		UI_Controller = GameObject.Find("MAIN").GetComponent<UIControllerEdy>();
		CurrentLevelNum = PlayerPrefs.GetInt("CurrentLevel", 1);
		// The car Start selects for the level: the first on levels 1-4 and 6, the second on 5, the third on 7.
		if (CurrentLevelNum <= 7)
			carIndex = CurrentLevelNum == 5 ? 1 : CurrentLevelNum == 7 ? 2 : 0;
		// For levels above 7, carIndex keeps the value it already had.
		Bus = Cars[carIndex];
		CurrentLevelObject = Levels[CurrentLevelNum - 1];
	}

	/// <summary>
	/// The CarMain car index matches carIndex from Awake. For levels above 7 no car is selected
	/// here.
	/// </summary>
	void Start()
	{
		if (CurrentLevelNum == 1 || CurrentLevelNum == 2 || CurrentLevelNum == 3)
		{
			Car_Control.SelectCar(Car_Control.Cars[0]);
		}
		else if (CurrentLevelNum == 4)
		{
			Car_Control.SelectCar(Car_Control.Cars[0]);
		}
		else if (CurrentLevelNum == 5)
		{
			Car_Control.SelectCar(Car_Control.Cars[1]);
		}
		else if (CurrentLevelNum == 6)
		{
			Car_Control.SelectCar(Car_Control.Cars[0]);
		}
		else if (CurrentLevelNum == 7)
		{
			Car_Control.SelectCar(Car_Control.Cars[2]);
		}
	}
	
	public void CheckLevelEnd()
	{
		Debug.Log ("==========CHECK LEVEL END==============");
		// Check Level End
		if(StopsCount <= 0)
		{
			UI_Controller.isBrake(true);
			Map.SetActive(false);
			LevelSuccess();
		}
	}
	public void StopDone()
	{
		// Each call removes one stop. At zero or below, the end point is activated, and a further
		// call keeps it active.
		StopsCount--;
		if(StopsCount > 0)
		{
		}
		else
		{
			EndPoint.SetActive(true);
		}
	}

	public void StopReverseSound()
	{
		foreach(Transform TempRev in Bus.transform)
		{
			if(TempRev.name == "reversebeep")
			{
				TempRev.gameObject.GetComponent<AudioSource>().volume = 0;
			}
		}
	}

	public void PlayReverseSound()
	{
		foreach(Transform TempRev in Bus.transform)
		{
			if(TempRev.name == "reversebeep")
			{
				TempRev.gameObject.GetComponent<AudioSource>().volume = 1;
			}
		}
	}

	public void LevelSuccess()
	{
		Debug.Log ("=============LEVEL SUCCESS=============");
		gameState = GameState.LevelSuccess;

		// Rewards add up: levels 1 and 2 pay nothing, level 5 pays 10000 + 30000 = 40000, level 7
		// pays 60000, and every other level pays 10000.
		if(CurrentLevelNum != 1 && CurrentLevelNum != 2)
			Currency.UpdateCoins(10000,false);

		if(CurrentLevelNum == 5)
		{
			Currency.UpdateCoins(30000,false);
		}

		if(CurrentLevelNum == 7)
		{
			Currency.UpdateCoins(50000,false);
		}
			
		// Disables every child named reversebeep so the reverse beep cannot play after the level
		// ends.
		foreach(Transform TempRev in Bus.transform)
		{
			if(TempRev.name == "reversebeep")
			{
				TempRev.gameObject.SetActive(false);
			}
		}
		
		
		SirenSound.Stop();
		UI_Controller.Idle();
		UI_Controller.isBrake(true);

		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
	}
	
	public void LevelFailed()
	{
		Debug.Log ("=============LEVEL FAILED=============");
		gameState = GameState.LevelFail;
		Map.SetActive(false);
		foreach(Transform TempRev in Bus.transform)
		{
			if(TempRev.name == "reversebeep")
			{
				TempRev.gameObject.SetActive(false);
			}
		}
		
		
		SirenSound.Stop();

		UI_Controller.Idle();
		UI_Controller.isBrake(true);
		
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelFail();
	}


	public void ShowTrafficText(float damage)
	{
		// Each hit lowers the slider and shows the traffic text, and every hit starts a 2 second
		// hide. At or below zero the game-over text is set and the level fails.
		damageSlider.value -=damage;
		TrafficText.SetActive(true);
		StartCoroutine("HideTrafficText");
		Debug.Log("DAMAGE HIT");

		if(damageSlider.value <= 0)
		{
			gameoverTextGM = "Bus Crashed";
			LevelFailed();
		}
	}
	IEnumerator HideTrafficText()
	{
		yield return new WaitForSeconds(2f);
		TrafficText.SetActive(false);
	}
	
	void Update()
	{
		
	}

	public void ChangeCamTarget()
	{
		// Toggles the camera target between CamPos and Bus; any other current target switches to
		// CamPos.
		currentCamTarget = currentCamTarget == CamPos ? Bus : CamPos;
	}
	// Called From UI BUtton
	public void ChangeTargetCar()
	{
			// Moves to the next car: the old bus is hidden, and Cars and endpointsList must both
			// have an element at carIndex+1. The new bus gets its end point, the CarMain
			// selection, a reset CamPos and its own SideCam as AnimatedCam.
			Bus.SetActive(false);
			Bus = Cars[carIndex+1];
			EndPoint = endpointsList[carIndex+1];
			carIndex++;
			EndPoint.SetActive(true);
			Car_Control.SelectCar(Car_Control.Cars[carIndex]);
		Bus.transform.FindChild("CamPos").localPosition = Vector3.zero;
		Bus.transform.FindChild("CamPos").localRotation = Quaternion.identity;
		AnimatedCam = Bus.transform.FindChild("SideCam").gameObject;
		Bus.SetActive(true);
		Bus.transform.FindChild("engineidle").gameObject.SetActive(true);
	}
}
