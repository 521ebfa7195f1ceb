using UnityEngine;

/// <summary>
/// Doors that slide open and shut through their TweenPositions.
/// </summary>
public class automaticDoors : MonoBehaviour {

	public void Open()
	{
		foreach (TweenPosition door in GetComponentsInChildren<TweenPosition>())
			door.PlayForward ();
	}

	public void Close()
	{
		foreach (TweenPosition door in GetComponentsInChildren<TweenPosition>())
			door.PlayReverse ();
	}
}
