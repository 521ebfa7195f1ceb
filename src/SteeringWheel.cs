using UnityEngine;

/// <summary>
/// The on-screen steering wheel.
/// </summary>
public class SteeringWheel : MonoBehaviour {

	public float maximumSteeringAngle = 200f;
	public float wheelAngle;

	/// <summary>
	/// The wheel's angle over its maximum, from -1 to 1.
	/// </summary>
	public float GetClampedValue()
	{
		return Mathf.Clamp (wheelAngle / maximumSteeringAngle, -1f, 1f);
	}
}
