using UnityEngine;

/// <summary>
/// The on-screen attack buttons on object "HeroUIController": holding one sets the player's Animator bool
/// "Attack1", which IsHittingScript mirrors; letting go clears it.
/// </summary>
public class HeroUIController : MonoBehaviour {

	public GameObject Player;

	public void Attack1Down()
	{
		Player.GetComponent<Animator> ().SetBool ("Attack1", true);
	}

	public void Attack1Up()
	{
		Player.GetComponent<Animator> ().SetBool ("Attack1", false);
	}

	public void AttackWeaponUp()
	{
		Attack1Up ();
	}
}
