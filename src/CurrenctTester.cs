/*
 * Shows the coin amount from Currency in displayObj at start and after every add or deduct, and
 * can load the scene named CurrencyScene2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrenctTester : MonoBehaviour {

	public Text displayObj;
	void Start () 
	{
		GetCoins();
	}
	
	void Update () 
	{
	
	}
	public void GetCoins()
	{
		displayObj.text=Currency.GetCoinAmount().ToString();
	}
	public void AddCoins(int amount)
	{
		Currency.UpdateCoins(amount,false);
		GetCoins();
	}
	public void DeductCoins(int amount)
	{
		Currency.UpdateCoins(amount,true);
		GetCoins();
	}
	public void ChangeScene()
	{
		Application.LoadLevel("CurrencyScene2");
	}
}
