using UnityEngine;

using System.Xml.Serialization;
using System.IO; // The important namespace for saving and loading

using System.Collections.Generic;

/// <summary>
/// Reads and writes the unlocked level numbers as an XML list in gameInfo.dat under the persistent
/// data path.
/// </summary>
public class UnlockBinaryManager {



	
	
	public UnlockBinaryManager(){
		
	}
	

	public void Save(List<int> levellist){

		XmlSerializer serializer = new XmlSerializer(typeof(List<int>));

		// FileMode.Create truncates an existing file, so each save replaces the whole list.
		FileStream file = File.Open(Application.persistentDataPath + "/gameInfo.dat", FileMode.Create);

		serializer.Serialize(file, levellist); // this is the code that actually generates the file

		file.Close(); // you need to close the file to avoid glitches / data loss

	}
	
	/// <summary>
	/// OPEN SAVED FILE
	/// </summary>
	public List<int> Load(){

	    
		List<int> levellist = new List<int>();

		if(File.Exists(Application.persistentDataPath + "/gameInfo.dat")){

			XmlSerializer serializer = new XmlSerializer(typeof(List<int>));

			FileStream file = File.Open(Application.persistentDataPath + "/gameInfo.dat", FileMode.Open);

			levellist = (List<int>) serializer.Deserialize(file);

			file.Close();

			return levellist;

		}

		// Null rather than an empty list tells callers that no save file exists yet.
		levellist = null; // the file doesn't exist - return null



		return levellist; 

	}


	public void Delete(){
		
		if(File.Exists(Application.persistentDataPath + "/gameInfo.dat")){
			File.Delete(Application.persistentDataPath + "/gameInfo.dat");
		}
	}

}
