/*
 * Serializable save data: a Game holds a name and four Character records, and each Character holds
 * health, a checkpoint index, a weapon flag and a PlayerPosition of coordinates and Euler angles.
 * MainMenuSave fills the static Game.Level1 and Game.Level2, and SaveLoad serializes them to XML.
 */
using UnityEngine;

// Our custom data classes

[System.Serializable]
public class Game {

	public static Game current;
	public static Game Level1;
	public static Game Level2;
	public static Game Level3;

	// From here on it gets specific, your save data
	public string name;
	public Character knight;
	public Character rogue;
	public Character wizard;
	public Character Player;

	public Game() {
		knight = new Character();
		rogue = new Character();
		wizard = new Character();
		Player = new Character();

        // The name starts as "MainMenu1"; NEWLevel1 and NEWLevel2 in MainMenuSave overwrite it
        // after construction.
        name = "MainMenu1";

        if (this == Level1)
            name = "Level1";
        else if (this == Level2)
            name = "Level2";
        else if (this == Level3)
            name = "Level3";


	}

}

[System.Serializable]
public class Character
{
    public string name;
	
	public PlayerPosition Position;
	
	
	public float PlayerHealth;
	public int CurrentCheckPoint;
	
	public bool HasWeapon;

    /// <summary>
    /// A new character starts at health 100, unarmed, at checkpoint 1, and at the origin.
    /// </summary>
    public Character()
	{
		name = string.Empty;
		
		PlayerHealth = 100;
		
		HasWeapon = false;

        Position = new PlayerPosition();

        CurrentCheckPoint = 1;
   }
	
    [System.Serializable]
	public class PlayerPosition
	{
		public float x;
		public float y;
		public float z;
		
		public float xRot;
		public float yRot;
		public float zRot;
		
		public PlayerPosition()
		{
			// The rotation fields keep their default of zero.
			x = y = z = 0f;
		}
		
		public void StoreCurrentPositionRotation(float tempX, float tempY, float tempZ,
            float tempRotX, float tempRotY, float tempRotZ)
		{
			x = tempX;
			y = tempY;
			z = tempZ;
			
			xRot = tempRotX;
			yRot = tempRotY;
			zRot = tempRotZ;
		}
	}
}
