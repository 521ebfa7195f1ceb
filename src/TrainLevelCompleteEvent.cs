using UnityEngine;

/// <summary>
/// The train level's completion trigger; De_Rail_Mechanics switches it off when the train derails.
/// </summary>
public class TrainLevelCompleteEvent : MonoBehaviour {
}
