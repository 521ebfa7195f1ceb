/*
 * Restores and stores per-level player state when a scene loads. Awake rebuilds Game.Level1 and
 * Game.Level2, then uses the loaded scene name to choose what to do: load level 1's save, reset or
 * load level 2's save, or for level 3 apply only the weapon flag. Saving copies the current
 * checkpoint's PlayerPos transform, the health, the weapon flag and the checkpoint index into the
 * static Game and hands it to SaveLoad. Loading reads entry 0 back onto Player and
 * CheckPointManagerObj. The PlayerPrefs key HASWEAPON carries the weapon flag between scenes.
 */
using UnityEngine;

// Handles the main menu interactions

public class MainMenuSave : MonoBehaviour {

	public enum Menu
	{
		MainMenu,
		NewGame,
		Continue
		
	}
	
	public GameObject Player;

    public CheckPointManager CheckPointManagerObj;

    public UIManager UIM;
	
	public Menu currentMenu;
	
	void Awake()
	{
        // Each scene load starts Game.Level1 and Game.Level2 afresh; the save methods fill their
        // Player record before writing it.
        NEWLevel1();

        NEWLevel2();

        // Application.loadedLevelName selects the branch, so these strings must match the scene
        // names exactly.
        if (Application.loadedLevelName == "Level1Ship")
        {
            PlayerPrefs.SetInt("HASWEAPON", 0);

            // A fresh install has no save yet: it starts from checkpoint 0.
            if (!System.IO.File.Exists(Application.persistentDataPath + "/savedLevel1.gd"))
            {
                ResetAll();
                SaveLevel1();
            }
            
            LoadLevel1();

            // Writes the loaded weapon state into HASWEAPON, which the level 2 and level 3
            // branches read when their scenes start.
            if (Player.GetComponent<ActiveWeapon>().HasWeapon)
            {
                PlayerPrefs.SetInt("HASWEAPON", 1);
            }
            else
            {
                PlayerPrefs.SetInt("HASWEAPON", 0);
                UIM.weaponBtn.SetActive(false);
            }
            
            
        }
        else if (Application.loadedLevelName == "Level2Ship")
        {
            // FromLevel1 = 1 marks a fresh arrival from level 1, and a fresh install has no save yet:
            // the flag is cleared and a reset state is saved before LoadLevel2 reads it back.
            if (PlayerPrefs.GetInt("FromLevel1", 0) == 1 || !System.IO.File.Exists(Application.persistentDataPath + "/savedLevel2.gd"))
            {

                // Because the flag is cleared first, a later reload of level 2 restores its own
                // save instead of resetting again.
                PlayerPrefs.SetInt("FromLevel1", 0);

                ResetAll();
                SaveLevel2();
                //Reset the data all 
            }

            LoadLevel2();

            

            // The default of 1 means a missing HASWEAPON key counts as having the weapon;
            // LoadLevel2 has equipped it already then, so it is equipped here only if it has not.
            if (PlayerPrefs.GetInt("HASWEAPON", 1) == 1)
            {

                if (!Player.GetComponent<ActiveWeapon>().HasWeapon)
                {
                Player.GetComponent<ActiveWeapon>().HasWeapon = true ;
                ShowPlayerWeapon();
                }
                
            }else{
                UIM.weaponBtn.SetActive(false);
            }


             
        }
        else if (Application.loadedLevelName == "Level3Ship")
        {

            // Level 3 loads no save file; only the HASWEAPON flag, which defaults to 1, decides
            // whether the sword is shown.
            if (PlayerPrefs.GetInt("HASWEAPON", 1) == 1)
            {

                Player.GetComponent<ActiveWeapon>().HasWeapon = true;
                ShowPlayerWeapon();

            }else{
                UIM.weaponBtn.SetActive(false);
            }
        }


      

		
	}

    /// <summary>
    /// Each NEWLevel method gives one level a fresh Game and then sets its name, replacing the
    /// constructor's default.
    /// </summary>
    void NEWLevel1()
    {
        Game.Level1 = new Game();
        Game.Level1.name = "Level1";

    }

    void NEWLevel2()
    {
        Game.Level2 = new Game();
        Game.Level2.name = "Level2";

    }
    void NEWLevel3()
    {
        Game.Level3 = new Game();
        Game.Level3.name = "Level3";
    }

    /// <summary>
    /// Resets only the live scene objects, not the Game record, so a reset is stored only when a
    /// save runs after it. Awake and both save methods call it in that order.
    /// </summary>
    public void ResetAll()
    {
        //Reset monster spawn
        CheckPointManagerObj.CurrentCheckPoint = 0;

        //Reset Health / Weapon

        Player.GetComponent<HealthScript>().currentHealth = 100;

        Player.GetComponent<ActiveWeapon>().HasWeapon = false;

    }
	
    /// <summary>
    /// Saves the current checkpoint's spawn point rather than the player's own transform, so
    /// loading always places the player at a checkpoint.
    /// </summary>
    public void SaveLevel1()
    {
        print("SAVE LEVEL 1");

        print("CHECKPOINT " + CheckPointManagerObj.checkPointArray[CheckPointManagerObj.CurrentCheckPoint].name);

        // Reaching the last checkpoint resets the run before saving. For example, with
        // totalChecKPoints 5, index 4 triggers ResetAll, the index becomes 0, and checkpoint 0's
        // PlayerPos is saved with health 100 and no weapon.
        if(CheckPointManagerObj.CurrentCheckPoint == CheckPointManagerObj.totalChecKPoints -1)
        {
            //Reset all

            ResetAll();

        }

        // FindChild looks for a direct child named PlayerPos, so every checkpoint object needs
        // one.
        Vector3 pos = CheckPointManagerObj.checkPointArray[CheckPointManagerObj.CurrentCheckPoint].transform.FindChild("PlayerPos").transform.position;
        Vector3 rot = CheckPointManagerObj.checkPointArray[CheckPointManagerObj.CurrentCheckPoint].transform.FindChild("PlayerPos").transform.eulerAngles;

        // Writes into Game.Level1; SaveLoad.SaveLevel1 wraps it in a one-item list and serializes
        // that list to savedLevel1.gd.
        Game.Level1.Player.Position.StoreCurrentPositionRotation(pos.x, pos.y, pos.z, rot.x, rot.y, rot.z);
        //Save Health
        Game.Level1.Player.PlayerHealth = Player.GetComponent<HealthScript>().currentHealth;

        //SAVE WEAPON
        Game.Level1.Player.HasWeapon = Player.GetComponent<ActiveWeapon>().HasWeapon;

        //SaveNewCheckpoint
        Game.Level1.Player.CurrentCheckPoint = CheckPointManagerObj.CurrentCheckPoint;
         //Save
        SaveLoad.SaveLevel1(); 



    }

    /// <summary>
    /// Follows the same steps as SaveLevel1, but for Game.Level2 and savedLevel2.gd, and without
    /// printing the checkpoint name.
    /// </summary>
    public void SaveLevel2()
    {
        print("SAVE LEVEL 2");

        if (CheckPointManagerObj.CurrentCheckPoint == CheckPointManagerObj.totalChecKPoints - 1)
        {
            //Reset all

            ResetAll();

        }

        Vector3 pos = CheckPointManagerObj.checkPointArray[CheckPointManagerObj.CurrentCheckPoint].transform.FindChild("PlayerPos").transform.position;
        Vector3 rot = CheckPointManagerObj.checkPointArray[CheckPointManagerObj.CurrentCheckPoint].transform.FindChild("PlayerPos").transform.eulerAngles;

        Game.Level2.Player.Position.StoreCurrentPositionRotation(pos.x, pos.y, pos.z, rot.x, rot.y, rot.z);


        //SAVE Correct Health
        Game.Level2.Player.PlayerHealth = Player.GetComponent<HealthScript>().currentHealth;

        //SAVE WEAPON
        Game.Level2.Player.HasWeapon = Player.GetComponent<ActiveWeapon>().HasWeapon;

        //SaveNewCheckpoint
        Game.Level2.Player.CurrentCheckPoint = CheckPointManagerObj.CurrentCheckPoint;
        //Save
        SaveLoad.SaveLevel2();



    }

	/// <summary>
	/// Deserializes savedLevel1.gd into SaveLoad.Level1 and applies its first Game to the player,
	/// the checkpoint manager and the weapon button.
	/// </summary>
	public void LoadLevel1()
	{
		print("LOAD LEVEL 1");
		SaveLoad.LoadLevel1();
		
        // Reads entry 0 only, which Awake has saved on a fresh install.
        Player.transform.position = new Vector3(SaveLoad.Level1[0].Player.Position.x,
			                                        SaveLoad.Level1[0].Player.Position.y,
			                                        SaveLoad.Level1[0].Player.Position.z);
		
		Player.transform.eulerAngles = new Vector3(SaveLoad.Level1[0].Player.Position.xRot,
			                                       SaveLoad.Level1[0].Player.Position.yRot,
			                                       SaveLoad.Level1[0].Player.Position.zRot);

        // Health is restored through UpdateHealth, while ResetAll writes currentHealth directly.
        Player.GetComponent<HealthScript>().UpdateHealth(SaveLoad.Level1[0].Player.PlayerHealth) ;

        print(SaveLoad.Level1[0].Player.PlayerHealth);
        print(SaveLoad.Level1[0].Player.HasWeapon);
        print(SaveLoad.Level1[0].Player.CurrentCheckPoint);

        // Restoring the index makes the next SaveLevel1 use the same checkpoint.
        CheckPointManagerObj.CurrentCheckPoint = SaveLoad.Level1[0].Player.CurrentCheckPoint;

        // Only a saved flag of true sets ActiveWeapon.HasWeapon here; a false flag leaves the
        // component's value as it is and hides the weapon button.
        if (SaveLoad.Level1[0].Player.HasWeapon == true)
        {
            //Show Weapon
            print("HAS WEAPON");
            
            Player.GetComponent<ActiveWeapon>().HasWeapon = SaveLoad.Level1[0].Player.HasWeapon;

            ShowPlayerWeapon();

        }
        else {
            UIM.weaponBtn.SetActive(false);
        }

        
       

     

	}

    /// <summary>
    /// Unlike LoadLevel1, the weapon state comes from the HASWEAPON pref, which defaults to 1; the
    /// saved HasWeapon is read back but only printed.
    /// </summary>
    public void LoadLevel2()
    {
        print("LOAD LEVEL 2");
        SaveLoad.LoadLevel2();

        Player.transform.position = new Vector3(SaveLoad.Level2[0].Player.Position.x,
                                                    SaveLoad.Level2[0].Player.Position.y,
                                                    SaveLoad.Level2[0].Player.Position.z);

        Player.transform.eulerAngles = new Vector3(SaveLoad.Level2[0].Player.Position.xRot,
                                                   SaveLoad.Level2[0].Player.Position.yRot,
                                                   SaveLoad.Level2[0].Player.Position.zRot);

        Player.GetComponent<HealthScript>().UpdateHealth(SaveLoad.Level2[0].Player.PlayerHealth);

        print(SaveLoad.Level2[0].Player.PlayerHealth);
        print(SaveLoad.Level2[0].Player.HasWeapon);
        print(SaveLoad.Level2[0].Player.CurrentCheckPoint);

        CheckPointManagerObj.CurrentCheckPoint = SaveLoad.Level2[0].Player.CurrentCheckPoint;

        if (PlayerPrefs.GetInt("HASWEAPON",1) == 1) // TRUE
        {
            //Show Weapon
            print("HAS WEAPON");

            Player.GetComponent<ActiveWeapon>().HasWeapon = PlayerPrefs.GetInt("HASWEAPON", 1) == 1? true : false;

            ShowPlayerWeapon();
          
        }
        else
        {
            UIM.weaponBtn.SetActive(false);
        }


    }

    /// <summary>
    /// Equips the sword: calls SelectedWeapon with 3, starts HeroCtrl's NextWeapon coroutine by
    /// name, sets the Sword state, shows the weapon and enables the weapon button.
    /// </summary>
    void ShowPlayerWeapon()
    {

        Player.GetComponent<ActiveWeapon>().SelectedWeapon(3);
        Player.GetComponent<HeroCtrl>().StartCoroutine( "NextWeapon");
        Player.GetComponent<HeroCtrl>().weaponState = HeroCtrl.WeaponState.Sword;
        Player.GetComponent<ActiveWeapon>().ShowWeapon(); 
        UIM.weaponBtn.SetActive(true);

    }
}
