using UnityEngine;

/// <summary>
/// The coin balance, kept in PlayerPrefs.
/// </summary>
public static class Currency {

	public static int GetCoinAmount()
	{
		return PlayerPrefs.GetInt ("Coins", 0);
	}

	/// <summary>
	/// Adds the amount, or takes it away when deduct is true.
	/// </summary>
	public static void UpdateCoins(int amount, bool deduct)
	{
		PlayerPrefs.SetInt ("Coins", GetCoinAmount () + (deduct ? -amount : amount));
	}
}
