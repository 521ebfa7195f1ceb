using UnityEngine;

/// <summary>
/// Only logs: it prints every frame and prints the name and tag of everything the claw touches.
/// </summary>
public class ClawCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        print("CLAW COLLISION");
	
	}

    void OnTriggerEnter(Collider colObj)
    {
        print("Trigger NAME:"+colObj.gameObject.name);
        print("Trigger TAG:" + colObj.gameObject.tag);
    }
     
   void OnCollisionEnter(Collision colObj)
    {
        print("Coll NAME:" + colObj.gameObject.name);
        print("Coll TAG:" + colObj.gameObject.tag);
    }
}
