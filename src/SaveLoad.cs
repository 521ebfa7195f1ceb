using UnityEngine; 
using System.Collections.Generic;

using System.Xml.Serialization;
using System.IO; // The important namespace for saving and loading

// Generic methods to save and load data to a file

public static class SaveLoad {

	/// <summary>
	/// Save appends and then rewrites the whole list, so each call adds one more Game to
	/// savedGames.gd.
	/// </summary>
	public static List<Game> savedGames = new List<Game>();

    public static List<Game> Level1 = new List<Game>();
    public static List<Game> Level2 = new List<Game>();
	//it is static so we can call it from anywhere

	public static void Save(Game currentLevel)
	{
		//instead of overriding the save file every save
		//save it 
		savedGames.Add(currentLevel);

		XmlSerializer serializer = new XmlSerializer(typeof(List<Game>));

		// File.Create truncates, so the file ends up holding only what is in memory, which is what
		// was loaded plus what was added since.
		FileStream file = File.Create( Application.persistentDataPath + "/savedGames.gd" );

		serializer.Serialize(file, SaveLoad.savedGames); // this is the code that actually generates the file

		file.Close(); // you need to close the file to avoid glitches / data loss

	}
	
	/// <summary>
	/// OPEN SAVED FILE
	/// </summary>
	public static void Load()
	{
		if( File.Exists(Application.persistentDataPath + "/savedGames.gd")) {

			XmlSerializer serializer = new XmlSerializer(typeof(List<Game>));

			FileStream file = File.Open( Application.persistentDataPath + "/savedGames.gd", FileMode.Open );

			// Replaces the in-memory list; a missing file leaves it unchanged.
			savedGames = (List<Game>)serializer.Deserialize( file );

			file.Close();
			
		}
		
	}

    public static void SaveLevel1()
    {
        // Each level file holds exactly one Game, the current Game.Level1.
        Level1.Clear();

        Level1.Add(Game.Level1);

        XmlSerializer serializer = new XmlSerializer(typeof(List<Game>));

        FileStream file = File.Create(Application.persistentDataPath + "/savedLevel1.gd");

        // The file reflects Game.Level1 as it is at this moment, not when it was added to the
        // list.
        serializer.Serialize(file, SaveLoad.Level1); // this is the code that actually generates the file

        file.Close(); // you need to close the file to avoid glitches / data loss
        
    }

    public static void SaveLevel2()
    {
        Level2.Clear();

        Level2.Add(Game.Level2);

        XmlSerializer serializer = new XmlSerializer(typeof(List<Game>));

        FileStream file = File.Create(Application.persistentDataPath + "/savedLevel2.gd");

        serializer.Serialize(file, SaveLoad.Level2); // this is the code that actually generates the file

        file.Close(); // you need to close the file to avoid glitches / data loss

    }

    public static void LoadLevel1()
    {
        if (File.Exists(Application.persistentDataPath + "/savedLevel1.gd"))
        {

            XmlSerializer serializer = new XmlSerializer(typeof(List<Game>));

            FileStream file = File.Open(Application.persistentDataPath + "/savedLevel1.gd", FileMode.Open);

            // Replaces Level1 with the file's contents; without the file the list keeps whatever
            // it held before.
            Level1 = (List<Game>)serializer.Deserialize(file);

            file.Close();

        }

    }

    public static void LoadLevel2()
    {
        if (File.Exists(Application.persistentDataPath + "/savedLevel2.gd"))
        {

            XmlSerializer serializer = new XmlSerializer(typeof(List<Game>));

            FileStream file = File.Open(Application.persistentDataPath + "/savedLevel2.gd", FileMode.Open);

            Level2 = (List<Game>)serializer.Deserialize(file);

            file.Close();

        }

    }
}
