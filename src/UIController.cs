using UnityEngine;

/// <summary>
/// The boat level's UI; BoatController only looks it up.
/// </summary>
public class UIController : MonoBehaviour {
}
