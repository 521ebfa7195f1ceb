using UnityEngine;
using System.Collections;

/// <summary>
/// The player: its weapon state, which the Animator follows, and its stop at a level's end.
/// </summary>
public class HeroCtrl : MonoBehaviour {

	public enum WeaponState
	{
		Unarmed,
		Sword
	}

	public WeaponState weaponState;

	/// <summary>
	/// Waits a frame, so a weaponState set right after the start is the one shown.
	/// </summary>
	IEnumerator NextWeapon()
	{
		yield return null;
		GetComponent<Animator> ().SetInteger ("WeaponState", (int)weaponState);
	}

	public void StopPlayer()
	{
		GetComponent<NavMeshAgent> ().Stop ();
		GetComponent<Animator> ().SetBool ("Walking", false);
	}
}
