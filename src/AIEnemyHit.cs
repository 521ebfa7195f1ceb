using UnityEngine;

/// <summary>
/// A prisoner's attack: Attack swings through the Animator's "Attack1", which IsHittingScript mirrors.
/// NavAgentMove keeps calling it while the prisoner stands in range; a disabled one does not swing.
/// </summary>
public class AIEnemyHit : MonoBehaviour {

	public void Attack()
	{
		if (enabled)
			GetComponent<Animator> ().SetBool ("Attack1", true);
	}

	void OnDisable()
	{
		GetComponent<Animator> ().SetBool ("Attack1", false);
	}
}
