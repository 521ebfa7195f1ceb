/*
 * Drives a NavMeshAgent toward clicked points, or for police toward FollowObject. Once it is
 * stopped within stopping distance of FollowObject, it faces that object and calls
 * AIEnemyHit.Attack, setting the walking animator parameters for either state.
 */
using UnityEngine;

public class NavAgentMove : MonoBehaviour {


	NavMeshAgent agent;
	public GameObject FollowObject;
	public bool police = false;

	Animator anim;

	AIEnemyHit AIEnemH;

	public GameObject[] Wheels;
	
	// Use this for initialization
	void Start () 
	{
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		AIEnemH = GetComponent<AIEnemyHit>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!police)
		{
			if(Input.GetMouseButtonDown(0))
			{
				RaycastHit hitObj;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hitObj))
				{
					agent.SetDestination(hitObj.point);
				}
			}
		}
		else
		{
			if (FollowObject)
				agent.SetDestination (FollowObject.transform.position);
		}

		if (FollowObject)
		{
			// While stopped in range, Attack is called again every frame.
			if (agent.velocity.magnitude <= 0 && Vector3.Distance (FollowObject.transform.position, this.gameObject.transform.position) <= agent.stoppingDistance)
			{
				if(FollowObject)
					this.transform.LookAt(FollowObject.transform);

				// Reaching an object named "Gangster" switches the target to the player and retags
				// this object "Prisoner", so weapons then treat it as a prisoner.
				if(FollowObject.name == "Gangster")
				{
					print ("IT IS GANGSTER");
					FollowObject = GameObject.FindWithTag("Player");
					this.gameObject.tag ="Prisoner";
				}

				anim.SetBool ("Walking", false);
				anim.SetFloat ("AxisY", 0);

				AIEnemH.Attack();
			} 
			else
			{
				anim.SetBool ("Walking", true);
				anim.SetFloat ("AxisY", 1);
			}
		}
	}
}
