/*
 * Each frame, if an Animator is present, this freezes the rigidbody's rotation on all three axes,
 * writing the constraints only when they differ, and sets Speed to 1.
 */
using UnityEngine;

public class ManWalk : MonoBehaviour
{
		protected Animator animator;


		float speed;

		Rigidbody body;
		// Use this for initialization
		void Start ()
		{
				body = GetComponent<Rigidbody>();
				animator = this.GetComponent<Animator> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (animator) {
					if(body.constraints != (RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ))
						body.constraints = (RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ);
						animator.SetFloat("Speed",1);
				}
		}
}
