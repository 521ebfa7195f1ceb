using UnityEngine;

/// <summary>
/// Wakes a police NPC and sets it chasing whatever hit it, as long as that is not the player.
/// </summary>
public class PolicePrefatHit : MonoBehaviour
{
	GameObject FollowObject;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void StartHit(GameObject followObj)
	{
		if (followObj.tag != "Player")
		{
			GetComponent<NavAgentMove>().FollowObject =  followObj;
			GetComponent<NavAgentMove>().enabled = true;
		}
	}
}
