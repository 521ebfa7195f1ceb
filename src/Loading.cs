/*
 * An empty component; attaching it adds no behaviour to an object.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
}
