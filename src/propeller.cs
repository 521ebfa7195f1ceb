/*
 * Spins the transform about its local z axis at speed degrees per second.
 */
using UnityEngine;

public class propeller : MonoBehaviour {
	public float speed = 500.0f;

	// Use this for initialization
	void Start () {

	}
	
	void Update() {
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}

}
