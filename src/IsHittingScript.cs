using UnityEngine;

/// <summary>
/// Mirrors the Animator's Attack1 flag so weapon triggers only deal damage during an attack.
/// </summary>
public class IsHittingScript : MonoBehaviour
{
	public bool isHitting=false;

	// Update is called once per frame
	void Update ()
	{
		if (GetComponent<Animator>().GetBool("Attack1"))
			isHitting = true;
		else
			isHitting=false;
	}
}
