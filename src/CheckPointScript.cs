/*
 * Spawns chasing prefabs at random spawn points and reacts when a Player-tagged object enters this
 * checkpoint's trigger. In Level3Ship each instance spawns five at start and then two more every
 * ten seconds without end. Elsewhere only CheckPoint0 spawns at start, and the other checkpoints
 * spawn prisonersCount when entered. Entering also shows the progress banner, starts the end
 * camera at CheckPoint4 and, at the last checkpoint of Level1Ship or Level2Ship, stops the player,
 * shows success and raises UnlockedLevel. Each spawned object is given this checkpoint's manager
 * and prisonersCount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CheckPointScript : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject Player;
    public GameObject[] policePrefabs;
    public GameObject prisoner, policeMan;
    private GameObject[] prefabCount;

    public int prisonersCount;

    private Vector3 positionPrisoners;
    private CheckPointManager CPM;

    private bool isDone;
    /// <summary>
    /// count starts at 5 so the endless Level3Ship waves continue after the first five indexes, 0
    /// to 4.
    /// </summary>
    private int rnint, count = 5;
    
	// Use this for initialization
	void Start ()
	{
        print ("asd" + this.gameObject.name);
        // The checkpoint must be a direct child of the CheckPointManager object.
        CPM = transform.parent.GetComponent<CheckPointManager>();

        if (Application.loadedLevelName == "Level3Ship")
        {
            for (int i = 0; i < 5; i++)
            {
                 
                StartCoroutine(GeneratePrisonersPrefab(i, Random.Range(0.1f, 0.2f)));
            }


            StartCoroutine(UnlimitedGenerate());

        }else if (this.gameObject.name == "CheckPoint0")
            GenerateNew();
    }

    /// <summary>
    /// Waits ten seconds, spawns two with indexes count and count plus 1, then restarts itself. The
    /// first wave uses 5 and 6 and the next uses 7 and 8.
    /// </summary>
    IEnumerator UnlimitedGenerate()
    {
        yield return new WaitForSeconds(10f);

        for(int i=0;i<2;i++){
            StartCoroutine(GeneratePrisonersPrefab(count,Random.Range(0.1f,0.2f)));
            count++;
        }

        StartCoroutine(UnlimitedGenerate());
    }


    void GenerateNew()
    {
        for (int i = 0; i < prisonersCount; i++)
        {
			
            StartCoroutine(GeneratePrisonersPrefab(i, Random.Range(0.1f , 0.2f)));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider colObj)
    {
        if (colObj.tag == "Player")
        {
            print("PLAYER IN " + CPM.CurrentCheckPoint);
            // The collider is disabled at once so a checkpoint handles the player's entry only
            // once.
            GetComponent<BoxCollider>().enabled = false;
          

            if (Application.loadedLevelName == "Level1Ship")
            {
                if (gameObject.name != "CheckPoint5")
                {
                    GenerateNew();
                    CPM.ProgressSavedMethod();

                    if (gameObject.name == "CheckPoint4")
                    {
                        // A far clip of 1 hides the distant scene while the end camera's tween
                        // plays, and NormalTimeScale restores 100 when the TweenRotation finishes.
                        Camera.main.farClipPlane = 1f;
                        CPM.EndActionCam.GetComponent<TweenRotation>().onFinished.Add(new EventDelegate(this, "NormalTimeScale"));
                        CPM.EndActionCam.SetActive(true);
                    }
                }
                else
                {
                    print("LEVEL SUCCESS HAS WEAPON" + Player.GetComponent<ActiveWeapon>().HasWeapon);
                    // HASWEAPON is stored as 1 or 0 for the following level to read.
                    if (Player.GetComponent<ActiveWeapon>().HasWeapon)
                    {
                        PlayerPrefs.SetInt ("HASWEAPON",1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt ("HASWEAPON",0);
                    }
                    GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
                    Player.GetComponent<HeroCtrl>().StopPlayer();
                    // Level 2 starts afresh on this arrival.
                    PlayerPrefs.SetInt("FromLevel1", 1);

                    // The default is 1, and the value is only ever raised here: a stored 3 stays
                    // 3.
                    if (PlayerPrefs.GetInt("UnlockedLevel", 1) <= 1)
                    { //Unlock level 2
                        PlayerPrefs.SetInt("UnlockedLevel", 2);

                    }

                }
            }
            else if (Application.loadedLevelName == "Level2Ship")
            {                
                print("IS LEVEL 2");
                // In Level2Ship, ordinary checkpoints spawn and show the saved banner, OptionalCP
                // spawns without the banner, and CheckPoint3 ends the level.
                if (gameObject.name != "CheckPoint3" && gameObject.name!="OptionalCP")
                {
                    GenerateNew();
                    CPM.ProgressSavedMethod();
                }else if(gameObject.name == "OptionalCP")
                {
                    GenerateNew();
                }
                else
                {
                    Player.GetComponent<HeroCtrl>().StopPlayer();
                    GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();

                    if (PlayerPrefs.GetInt("UnlockedLevel", 1) <= 2)
                    { //Unlock level 3
                        PlayerPrefs.SetInt("UnlockedLevel", 3);

                    }

                }
            }
            
            // Saving runs on every player entry in these two levels, the final checkpoint
            // included.
            if(Application.loadedLevelName == "Level1Ship")
                CPM.SaveLoadObj.SaveLevel1();
            else if (Application.loadedLevelName == "Level2Ship")
                CPM.SaveLoadObj.SaveLevel2();

        }


    }

    void NormalTimeScale()
    {
        Camera.main.farClipPlane = 100f;
        CPM.EndActionCam.SetActive(false);
    }

    IEnumerator GeneratePrisonersPrefab(int PrefabIndex, float time)
    {
        print("PREFAB INDEX" + PrefabIndex);

        yield return new WaitForSeconds(time);

        // The int overload excludes 3, so index 0, 1 or 2 is picked and spawnPoints needs at least
        // three entries. The buzzer below starts only if it is not already playing, so overlapping
        // spawns do not restart it.
        rnint = Random.Range(0, 3);

        //Play the buzzer sound
        if (!GameObject.Find("Audios").transform.FindChild("Buzzer").GetComponent<AudioSource>().isPlaying)
            GameObject.Find("Audios").transform.FindChild("Buzzer").GetComponent<AudioSource>().Play();

        prisoner = policePrefabs[UnityEngine.Random.Range(0, policePrefabs.Length)];
        float prisonerSpeed = Random.Range(2, 6);

        // Made once, so each spawn keeps the prisoners stored before it.
        if (prefabCount == null)
            prefabCount = new GameObject[prisonersCount];
        positionPrisoners = new Vector3(spawnPoints[rnint].transform.position.x,
            spawnPoints[rnint].transform.position.y, spawnPoints[rnint].transform.position.z);

        GameObject prefab = Instantiate(prisoner, positionPrisoners, prisoner.transform.rotation) as GameObject;

        Player.GetComponent<Radar>().createRadarObjects(prefab);
        // Indexes past prisonersCount, such as the endless Level3Ship waves when prisonersCount is
        // 5, are spawned and put on the radar but not stored.
        if (PrefabIndex < prefabCount.Length)
            prefabCount[PrefabIndex] = prefab;


        prefab.SetActive(true);
        prefab.GetComponent<NavAgentMove>().enabled = true;
        prefab.GetComponent<AIEnemyHit>().enabled = true;
        // Every prisoner receives this checkpoint's prisonersCount and manager.
        prefab.GetComponent<HealthScript>().prisonersCount = prisonersCount;
        prefab.GetComponent<HealthScript>().CPM = CPM;

        // Prisoners spawned by OptionalCP are flagged so their HealthScript can tell them apart.
        if (this.gameObject.name == "OptionalCP")
        {
            prefab.GetComponent<HealthScript>().isFromOptional = true;
        }
    }
}
