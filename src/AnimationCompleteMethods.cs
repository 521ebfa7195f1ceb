using UnityEngine;

public class AnimationCompleteMethods : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Called from an animation event; it starts gameplay and then removes this object.
	/// </summary>
	void OnCraneCamAnimComplete()
	{
		GameObject.Find ("GameManager").GetComponent<ShipGameManager> ().StartBtnPressed ();
		Destroy (this.gameObject);
	}
}
