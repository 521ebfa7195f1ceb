/*
 * On start, spawns three copies of playerPrefab and names them after Game.current's knight, rogue
 * and wizard.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour {
	public GameObject playerPrefab;	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < 3; ++i)
		{
			// With a step of 2 units, the copies sit at x = 0, 2 and 4.
			GameObject character = Instantiate( playerPrefab, Vector3.right * i * 2, Quaternion.identity ) as GameObject;
			
			if(i == 0) {
				character.name = Game.current.knight.name;
			} else if( i == 1) {
				character.name = Game.current.rogue.name;
			} else if( i == 2) {
				character.name = Game.current.wizard.name;
			}
		}
	}
	

}
