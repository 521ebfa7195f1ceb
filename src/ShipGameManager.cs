using UnityEngine;

/// <summary>
/// The crane and boat levels' manager on object "GameManager": the UIManager's panels, and play starting when
/// the intro camera has finished.
/// </summary>
public class ShipGameManager : UIManager {

	public void StartBtnPressed()
	{
		EnableGamePlayUI ();
	}
}
