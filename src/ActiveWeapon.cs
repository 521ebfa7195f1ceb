using UnityEngine;

/// <summary>
/// What the player carries: the weapon picked up and shown in hand, the shield, and the bomb.
/// </summary>
public class ActiveWeapon : MonoBehaviour {

	public GameObject[] weapons;
	public bool HasWeapon;
	public bool isShieldActive;
	public bool hasBomb;

	int selectedWeapon;

	public void SelectedWeapon(int index)
	{
		selectedWeapon = index;
	}

	/// <summary>
	/// Only the selected weapon shows in hand.
	/// </summary>
	public void ShowWeapon()
	{
		for (int i = 0; i < weapons.Length; i++)
			weapons [i].SetActive (i == selectedWeapon);
	}

	public void BombPick()
	{
		hasBomb = true;
	}

	public void PlantBomb()
	{
		hasBomb = false;
	}
}
