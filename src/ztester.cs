using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test harness for the unlock system, called from UI buttons; results are written into TTT.
/// </summary>
public class ztester : MonoBehaviour {
public Text TTT;
	// WARNING: if TTT is not assigned this script will not work

	// Use this for initialization
	void Start () {


	}

	/// <summary>
	/// Inits the this script should be called only one time to create the save file and save the first level .
	/// </summary>
	public void initi(){

		// Exceptions are written into TTT instead of being thrown, so failures show on the device.
		try{

			UnlockLevelList.initialize();


			print(UnlockLevelList.levelsUnlockList.Count);


			TTT.text = UnlockLevelList.levelsUnlockList.Count.ToString();
		}catch(System.Exception ex){

			TTT.text = ex.ToString();

		}

	}
	/// <summary>
	/// Addnews the level. This can be called whenever player clears a new level
	/// </summary>
	public void AddnewLevel(){
		

		// Always unlocks level 3, whichever level was played.
		UnlockLevelList.AddNewLeveltoList(3);


	}

	/// <summary>
	/// Gets the level.This call can be used on game menu to check which level are avaitlable and which one are not 
	/// </summary>
	public void getLevel(){


	foreach(int i in UnlockLevelList.GetUnlockLevels()){
			
			print("TEST " +i);
			// Appends to TTT without clearing it first; clearText empties it between runs.
			TTT.text += " " + i.ToString();
		}
	}

	/// <summary>
	/// Deletes all levle and save file. Should be used only if player what to start a new game
	/// </summary>
	public void delete(){

		UnlockLevelList.ClearList();
	}

	/// <summary>
	/// Clears the text
	/// </summary>
	public void clearText(){
		
		TTT.text = string.Empty;
	}


	// Update is called once per frame
	void Update () {

	}
}
