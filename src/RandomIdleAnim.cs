/*
 * While NavAgentMove is disabled, switches the active "RandomIdleN" animator flag after each run
 * past 10 seconds of fixed time; once it is enabled, clears the flags and disables itself.
 */
using UnityEngine;

public class RandomIdleAnim : MonoBehaviour {

	int lastIndex = 1;

	/// <summary>
	/// Starting at 5, the first switch comes after about 5 seconds instead of 10.
	/// </summary>
	float currentTime = 5;
	// Use this for initialization
	void Start () {
	
	}

	void FixedUpdate()
	{
		if (!this.gameObject.GetComponent<NavAgentMove>().enabled)
		{
			if (currentTime <=10) {
				currentTime += Time.fixedDeltaTime;
			} else {
				currentTime = 0;
				this.gameObject.GetComponent<Animator>().SetBool("RandomIdle"+lastIndex,false);
				// Integer Random.Range(0,5) returns 0 to 4.
				lastIndex = Random.Range (0,5);
				this.gameObject.GetComponent<Animator>().SetBool("RandomIdle"+lastIndex,true);
			}
		}
		else
		{
			this.gameObject.GetComponent<Animator>().SetBool("RandomIdle1",false);
			this.gameObject.GetComponent<Animator>().SetBool("RandomIdle2",false);
			this.gameObject.GetComponent<Animator>().SetBool("RandomIdle3",false);
			this.gameObject.GetComponent<Animator>().SetBool("RandomIdle4",false);
			this.enabled = false;
		}
	}
}
