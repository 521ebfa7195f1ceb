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
	/// Moves on to the next weapon state, Sword, and shows it on the Animator a frame later.
	/// </summary>
	IEnumerator NextWeapon()
	{
		weaponState = WeaponState.Sword;
		yield return null;
		GetComponent<Animator> ().SetInteger ("WeaponState", (int)weaponState);
	}

	public void StopPlayer()
	{
		GetComponent<NavMeshAgent> ().Stop ();
		GetComponent<Animator> ().SetBool ("Walking", false);
	}
}
