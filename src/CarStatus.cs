using UnityEngine;

public class CarStatus : MonoBehaviour {
    /// <summary>
    /// This is a flag for other components; nothing here changes it.
    /// </summary>
    public bool isEnabled;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
