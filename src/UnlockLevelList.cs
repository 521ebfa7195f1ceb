using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static holder of the unlocked level numbers; every public method initializes on first use.
/// </summary>
public class UnlockLevelList {

	static bool isInitialized; // check if onece is created unlocklevelsList called key 

	static UnlockBinaryManager UBM; // use to save and delet save file

	/// <summary>
	/// The levels unlock list. This is an accessible int list to check what has unlocked 
	/// </summary>

	static public List<int> levelsUnlockList = null;

	/// <summary>
	/// Initialize the unlock level system
	/// Popolate a list with unlocked level and then if it doesnt exist create a save file with only unlocked level 1
	/// </summary>
	static public void initialize(){


		if(!isInitialized){

			// Level 1 is always unlocked in a fresh list; a loaded file replaces this list
			// entirely.
			levelsUnlockList = new List<int>();

			levelsUnlockList.Add(1); // add first level to the list

			UBM = new UnlockBinaryManager();

			// Load returns null only when the file is missing, so a first run writes a file
			// holding just level 1.
			if(UBM.Load() != null){ // file alredy exists 
				
				levelsUnlockList = UBM.Load();
				
			}else{ // file doesnt exist 
				
				UBM.Save(levelsUnlockList);// save 
				
			}
			
			isInitialized = true;
		
		}
		

	}


	/// <summary>
	/// Adds the new leveltolist
	/// </summary>
	/// <param name="levelNo">Level no.</param>
	static public void AddNewLeveltoList(int levelNo){

		if(!isInitialized) // check the class is idnitialized , if not init
			initialize();

		// Duplicates are skipped, so the file is written only when a new level is added.
		if(!levelsUnlockList.Contains(levelNo)){ // level not in the list yet

			levelsUnlockList.Add(levelNo);

			UBM.Save(levelsUnlockList);// save 

		}
		
	}
	
	/// <summary>
	/// TAKE UNLOCKED LEVEL
	/// </summary>
	/// <returns>The unlock levels.</returns>
	static public List<int> GetUnlockLevels(){

		if(!isInitialized)
			initialize();

		// Re-reads the file so the returned list matches what is on disk.
		if(UBM.Load() != null){// if file > 0 or exists
		levelsUnlockList = UBM.Load();
			
		}

		return levelsUnlockList;

	}


	/// <summary>
	/// Clears the list.
	/// </summary>
	static public void ClearList(){

		if(!isInitialized)
			initialize();

		// The file is gone afterwards and the next use initializes again, so a new game starts
		// with level 1 unlocked.
		levelsUnlockList.Clear(); // remove level 
		UBM.Delete(); // delet save info
		isInitialized = false;
	}



}
