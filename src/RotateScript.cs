/*
 * Each frame faces the target, then sidesteps right at 5 units per second, moving around it.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {
	public GameObject target;

	void Start () {

	}

	void Update () {

	transform.LookAt(target.transform);
	transform.Translate(Vector3.right*Time.deltaTime*5);

	}
}
