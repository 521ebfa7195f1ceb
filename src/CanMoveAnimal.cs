using UnityEngine;

public class CanMoveAnimal : MonoBehaviour {
    /// <summary>
    /// This is a flag for other components; nothing here changes it.
    /// </summary>
    public bool canMove = true;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
