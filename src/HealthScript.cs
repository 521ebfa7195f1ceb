/*
 * Tracks health for the object tagged "Player" as a UI slider and for prisoners as a scaled bar.
 * DecreaseHealth subtracts damage, plays a hit animation, shrinks the bar or slider, and starts
 * PrisonerDeath once that display has reached zero. From level 3 on, the first hit also starts
 * EnableAttacking, which enables NavAgentMove on every prisoner. PrisonerDeath adds to the static
 * prisonerDeathCount shared by all instances and, when it reaches prisonersCount, ends the level
 * through UIManager or advances CPM's checkpoint. Scene objects are located by name:
 * "generatePrisons", "UIManager", "HeroUIController", "Audios" and "Player".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour
{
	#region Private Variables

	private Animator anim;
	private GeneratePrisoners GPrisoner; 

	private float maxBarScale;
	private float decValue;

	private bool isHit;

	#endregion

	#region Public Variables
	public GameObject Bar;
	public bool isDead;

	public int prisonersCount;
	public CheckPointManager CPM;

	public bool isFromOptional;

	public LevelCountDownTimer LCDT;

	public Slider PlayerSlider;
	public Text healthLowText;

	public Transform[] healthSpawnPoints;
	public GameObject MedKit;

	#endregion
	
	//MediKit
	public float MaxHealth = 100f;
	public float currentHealth = 100f;

	/// <summary>
	/// Static, so every HealthScript adds to one kill count; it is reset to 0 on level complete, on
	/// game over and when a checkpoint wave is cleared.
	/// </summary>
	public static int prisonerDeathCount=0;
	public int noOfHitstoDie;

	// Use this for initialization
	void Start ()
	{
		// Start needs a "generatePrisons" object carrying GeneratePrisoners.
		GPrisoner = GameObject.Find("generatePrisons").GetComponent<GeneratePrisoners>();
		print (GPrisoner.prisonersCount);
		anim = GetComponent<Animator> ();
	
		// Runs before SetScaleOfBar, which divides by the noOfHitstoDie set here.
		SetValueToDecreaseWRTLevels ();

		// Full bar height, captured before any damage, used to turn damage into bar units.
		maxBarScale = Bar.transform.localScale.y;

		if (this.gameObject.tag == "Player")
				SetInitialHealth ();


		
		if (this.gameObject.tag != "Player")
			SetScaleOfBar ();

	}

	// Update is called once per frame
	void Update ()
	{
	}


	void SetInitialHealth()
	{
		PlayerSlider.value = currentHealth / MaxHealth;
	}

	public void UpdateHealth(float health)
	{
		currentHealth = health;
		SetInitialHealth ();
	}

	/// <summary>
	/// The player always gets MaxHealth 100 and 30 hits. Prisoners get hits by levelNumber: 1 for
	/// level 1, 2 for level 2 and 3 for levels 3 to 8, with MaxHealth 100 in every case. The three
	/// difficulty tables hold the same values, and a level outside 1 to 8 keeps the field values
	/// unchanged.
	/// </summary>
	void SetValueToDecreaseWRTLevels()
	{
		if (this.gameObject.tag == "Player") 
		{
			MaxHealth = 100;
			noOfHitstoDie = 30;
		}

		else if (GeneratePrisoners.currentGameLevel == GeneratePrisoners.GameLevel.Easy) 
		{
			switch(GPrisoner.levelNumber)
			{
			case 1:noOfHitstoDie = 1; MaxHealth=100;
				break;
			case 2:noOfHitstoDie = 2; MaxHealth=100;
				break;
			case 3:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 4:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 5:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 6:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 7:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 8:noOfHitstoDie = 3; MaxHealth=100;
				break;
			}
		}

		else if (GeneratePrisoners.currentGameLevel == GeneratePrisoners.GameLevel.Medium) 
		{
			switch(GPrisoner.levelNumber)
			{
			case 1:noOfHitstoDie = 1; MaxHealth=100;
				break;
			case 2:noOfHitstoDie = 2; MaxHealth=100;
				break;
			case 3:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 4:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 5:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 6:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 7:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 8:noOfHitstoDie = 3; MaxHealth=100;
				break;
			}
		}

		else if (GeneratePrisoners.currentGameLevel == GeneratePrisoners.GameLevel.Hard) 
		{
			switch(GPrisoner.levelNumber)
			{
			case 1:noOfHitstoDie = 1; MaxHealth=100;
				break;
			case 2:noOfHitstoDie = 2; MaxHealth=100;
				break;
			case 3:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 4:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 5:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 6:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 7:noOfHitstoDie = 3; MaxHealth=100;
				break;
			case 8:noOfHitstoDie = 3; MaxHealth=100;
				break;
			}
		}



	}

	void OnCollisionEnter (Collision col)
	{
		
	}

	public void DecreaseHealth (float value)
	{
		currentHealth -= value;

		PlayHitAnimation ();

		if (this.gameObject.tag == "Prisoner") 
		{
			// The bar is checked before this hit shrinks it, so death starts on the hit after it
			// reaches zero: with scale 1 and 30 damage it goes 0.7, 0.4, 0.1, then 0 (clamped
			// below), and the fifth hit starts PrisonerDeath.
			if (Bar.transform.localScale.y <= 0) 
			{
				if (this.gameObject.tag == "Player")
				{
					if (GPrisoner.CanDie && !isDead)
					{
						StartCoroutine (PrisonerDeath ());
					}
				} 
				else
				{
					if(!isDead)
						StartCoroutine (PrisonerDeath ());
				}
			}
			else
			{
				// Damage as a fraction of MaxHealth times full bar height, e.g. 30 / 100 * 1 =
				// 0.3.
				decValue = value/MaxHealth * maxBarScale;


				if((Bar.transform.localScale.y - decValue)<0)
				{
					decValue = Bar.transform.localScale.y;
				}
				
				Bar.transform.localScale = new Vector3 (Bar.transform.localScale.x, Bar.transform.localScale.y - decValue, Bar.transform.localScale.z);
			}

		}

		else if (this.gameObject.tag == "Player") 
		{
			// As with the bar, the slider is tested before it is updated. With 10 damage per hit,
			// the tenth hit brings it to 0 and the eleventh starts death, which also requires
			// GPrisoner.CanDie.
			if(PlayerSlider.value <= 0)
			{
				// In "Level3Ship" the countdown timer stops once the player's health runs out.
				if(Application.loadedLevelName == "Level3Ship")
					LCDT.allowTimer = false;
				
				if(this.gameObject.tag == "Player")
				{
					if (GPrisoner.CanDie && !isDead) 
					{
						StartCoroutine (PrisonerDeath ());
					}
				} 
				else
				{
					if(!isDead)
						StartCoroutine (PrisonerDeath ());
				}
			}
			else
			{
				PlayerSlider.value = currentHealth/MaxHealth;
			}
		}

		// isHit makes only this instance's first hit start EnableAttacking.
		if (GPrisoner.levelNumber >= 3 && !isHit)
		{
			isHit = true;
			StartCoroutine(EnableAttacking());
		}

		// Shows the warning at or below 0.2 on the slider, which is 20 of 100 health.
		if (this.gameObject.tag == "Player" && PlayerSlider.value <= 0.2f && healthLowText)
		{
			healthLowText.gameObject.SetActive (true);
		}

	}

	void SetScaleOfBar()
	{
		// Splits the bar height into equal steps, e.g. height 1 over 3 hits gives 0.333.
		decValue = Bar.transform.localScale.y /noOfHitstoDie;
	}

	public void PlayHitAnimation()
	{
		anim.SetBool ("GettingHit", true);
		// Every hit starts its own 0.7 second reset, so an earlier timer can clear GettingHit
		// during a later hit.
		StartCoroutine ("DisableHitAnimation");
	}

	IEnumerator PrisonerDeath()
	{
		isDead = true;

		anim.SetBool ("PersonDead", true);

		if (this.gameObject.tag == "Player") 
		{
			print ("TIME SCALE CHANGED");
			// At 0.3 speed the 3 second wait below lasts about 10 real seconds (3 / 0.3).
			Time.timeScale = 0.3f;

			GameObject.Find("UIManager").GetComponent<UIManager>().GameplayUI.SetActive(false); 
			GameObject.Find("UIManager").GetComponent<UIManager>().RadarCam.SetActive(false);
			GameObject.Find("HeroUIController").GetComponent<HeroUIController>().Attack1Up();
			GameObject.Find("HeroUIController").GetComponent<HeroUIController>().AttackWeaponUp();


			// Swaps the main camera for the player's "EndCam" child.
			Camera.main.gameObject.SetActive(false);
			GameObject.Find("Player").gameObject.transform.FindChild("EndCam").gameObject.SetActive(true);
		}

		else if(GPrisoner.levelNumber == 8)
		{
			print ("LEVEL 8");
			// Tested before this death is counted. The condition equals prisonerDeathCount >=
			// prisonersCount, so level 8 ends only on death number prisonersCount + 1.
			if(prisonerDeathCount+1 >= prisonersCount+1)
			{
				Time.timeScale = 0.3f;
				

				GameObject.Find("UIManager").GetComponent<UIManager>().GameplayUI.SetActive(false); 
				GameObject.Find("UIManager").GetComponent<UIManager>().RadarCam.SetActive(false);
				GameObject.Find("HeroUIController").GetComponent<HeroUIController>().Attack1Up();
				GameObject.Find("HeroUIController").GetComponent<HeroUIController>().AttackWeaponUp();
				
				Camera.main.gameObject.SetActive(false);
				GameObject.Find("Player").gameObject.transform.FindChild("EndCam").gameObject.SetActive(true);
			}
		}


		// The collider is turned off at once so the body stops taking hits during the death
		// animation.
		if (this.transform.GetComponent<CapsuleCollider> () && this.gameObject.tag != "Player") 
		{
			this.transform.GetComponent<CapsuleCollider>().enabled = false;
		}



		yield return new WaitForSeconds (3f);


		if (this.gameObject.tag != "Player") 
		{
			Destroy(this.Bar.transform.parent.gameObject);
			this.gameObject.GetComponent<AIEnemyHit>().enabled=false;

			prisonerDeathCount ++;
			GPrisoner.PrisonerCountText.text = prisonerDeathCount +" / "+ prisonersCount;
		}


		// A medkit spawns on every 7th kill in "Level3Ship"; 0 % 7 is also 0, so a count of 0
		// qualifies too.
		if (Application.loadedLevelName == "Level3Ship" && prisonerDeathCount %7 == 0) 
		{
			GenerateHealth();
		}
		print ("prisonerDeathCount"+prisonerDeathCount+"GPrisoner.prisonersCount"+prisonersCount);
		if (this.gameObject.tag == "Player") 
		{
			callGameOver();
		}

		//Level 8
		else if(GPrisoner.levelNumber == 8)
		{
			print ("LEVEL 8");
			if(prisonerDeathCount>=prisonersCount+1)
			{
				callGameComplete();
			}
		}


		else if (prisonerDeathCount >= prisonersCount)
		{		
			prisonerDeathCount = 0;
			if(!isFromOptional)
				CPM.UpdateCheckPoint();
		}
	}

	void GenerateHealth()
	{
		// Integer Random.Range(0,2) returns 0 or 1, so only the first two spawn points are used.
		GameObject _health = Instantiate(MedKit, healthSpawnPoints[Random.Range(0,2)].position, Quaternion.identity)as GameObject;
		_health.SetActive(true);
	}

	void callGameComplete()
	{
		print ("LEVELSUCCESS");
		prisonerDeathCount = 0;
		
		GameObject.Find("UIManager").GetComponent<UIManager>().RadarCam.SetActive(false);
		
		StopPrisonersAttacking();
		
		// Unlocks the next level under a key named after the difficulty, e.g. finishing level 8 on
		// Easy stores 9 under "Easy" if that is higher than the saved value.
		if(GPrisoner.levelNumber+1 > PlayerPrefs.GetInt(GeneratePrisoners.currentGameLevel.ToString()))
		{
			PlayerPrefs.SetInt(GeneratePrisoners.currentGameLevel.ToString(),GPrisoner.levelNumber + 1);
		}
		
		GameObject.Find("Audios").transform.FindChild("LevelSuccessSound").GetComponent<AudioSource>().Play();
		
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
	}

	void callGameOver()
	{
		prisonerDeathCount = 0;
		
		GameObject.Find("UIManager").GetComponent<UIManager>().RadarCam.SetActive(false);
		
		StopPrisonersAttacking();
		
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelFail();
	}

	IEnumerator EnableAttacking()
	{
		yield return new WaitForSeconds(2f);

		foreach(GameObject pris in GameObject.FindGameObjectsWithTag("Prisoner"))
		{
			if(pris.GetComponent<NavAgentMove>())
			{
				pris.GetComponent<NavAgentMove>().enabled = true;
			}
		}
	}

	void StopPrisonersAttacking()
	{
		// The player's Animator is turned off only when it also carries HeroCtrl.
		if(GameObject.FindGameObjectWithTag("Player").GetComponent<HeroCtrl>())
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().enabled = false;
		}

		foreach(GameObject pris in GameObject.FindGameObjectsWithTag("Prisoner"))
		{
			// Every Prisoner-tagged object must carry AIEnemyHit, or this throws.
			pris.GetComponent<AIEnemyHit>().enabled = false;
		}
	}

IEnumerator DisableHitAnimation()
	{
		yield return new WaitForSeconds (0.7f);
		anim.SetBool ("GettingHit", false);
	}

}
