/*
 * Weapon trigger that applies damage set in Start from the root's tag and hasBat: a prisoner deals
 * 10 with a bat and 5 without, the player 40 or 30, and any other root deals 0. OnTriggerEnter
 * skips its own root and targets with the same root tag. Players take damage only without an
 * active shield, and prisoners take it and turn toward a player attacker. Any other animated
 * object plays a hit animation, and police also start chasing.
 */
using UnityEngine;
using System.Collections;

public class WeaponHit : MonoBehaviour
{
	AIEnemyHit parentHit;

	public bool hasBat=false;

	float healthDecValue;

	GameObject _particleList;
	public GameObject[] particlesList;

	// Use this for initialization
	void Start ()
	{
		_particleList = GameObject.Find ("ParticleList");

		if (gameObject.transform.root.tag == "Prisoner")
		{
			parentHit = GetComponentInParent<AIEnemyHit>();

			if(hasBat)
				healthDecValue = 10;
			else
				healthDecValue = 5;
		}
		else if(gameObject.transform.root.tag == "Player")
		{
			if(hasBat)
				healthDecValue = 40;
			else
				healthDecValue = 30;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider CollisionObject)
	{
		if (CollisionObject.gameObject != gameObject.transform.root.gameObject) 
		{
			if (gameObject.transform.root.tag != CollisionObject.transform.root.tag)
			{
				if (CollisionObject.gameObject.tag == "Player")
				{
					if(!CollisionObject.gameObject.GetComponent<ActiveWeapon>().isShieldActive)
					{
					print (CollisionObject.name + healthDecValue);
					// Damage counts only while the attacker's Attack1 flag is set, so touching a
					// target outside an attack does nothing.
					if(gameObject.transform.root.GetComponent<IsHittingScript>().isHitting)
					{
						if(!CollisionObject.GetComponent<HealthScript>().isDead)
						{
							CollisionObject.gameObject.GetComponent<HealthScript>().DecreaseHealth(healthDecValue);
                            }
						}
					}
				}

				else if (CollisionObject.gameObject.tag == "Prisoner") 
				{
					print (CollisionObject.name + healthDecValue);
					
					if(gameObject.transform.root.GetComponent<IsHittingScript>().isHitting)
					{
						if(!CollisionObject.GetComponent<HealthScript>().isDead)
						{
							// A player hitting a prisoner makes that prisoner follow the player.
							if(CollisionObject.GetComponent<NavAgentMove>() && gameObject.transform.root.tag == "Player")
							{
								CollisionObject.GetComponent<NavAgentMove>().FollowObject = gameObject.transform.root.gameObject;
							}

							CollisionObject.gameObject.GetComponent<HealthScript>().DecreaseHealth(healthDecValue);
						}
						// Effects play even when the target is already dead.
						GettingHitEffect(CollisionObject);
					}

				}
				//Level 3 
				else if (CollisionObject.GetComponent<Animator>()) 
				{
					if (CollisionObject.GetComponent<PolicePrefatHit>())
					{
						CollisionObject.GetComponent<PolicePrefatHit>().StartHit(gameObject.transform.root.gameObject);
					}
					CollisionObject.GetComponent<Animator>().SetBool("GettingHit",true);
					// This weapon runs the reset, clearing GettingHit after 0.7 seconds.
					StartCoroutine(StopHit(CollisionObject.gameObject));
				}
			}
		}
	}

	IEnumerator StopHit(GameObject GO)
	{
		yield return new WaitForSeconds(0.7f);
		GO.GetComponent<Animator>().SetBool("GettingHit",false);
	}

	void GettingHitEffect(Collider col)
	{
		Vector3 hitPosition = new Vector3 (col.transform.position.x,col.transform.position.y+3,col.transform.position.z);

		// Picks effect index 0 to 8 and, below, sound 0 to 2; both spawned effects are destroyed
		// after 3 seconds.
		GameObject spawnedBulletEffect = Instantiate (_particleList.GetComponent<AssignPArticleList> ().particlesList[Random.Range(0,9)].gameObject,
		                                              hitPosition, 
		                                              col.transform.rotation)as GameObject;

		GameObject spawnedBloodEffect = Instantiate (_particleList.GetComponent<AssignPArticleList>().bloodParticle,
		                                             hitPosition, 
		                                             col.transform.rotation)as GameObject;
		_particleList.GetComponent<AssignPArticleList>().HitSound.clip = _particleList.GetComponent<AssignPArticleList>().soundList[Random.Range(0,3)];
		_particleList.GetComponent<AssignPArticleList>().HitSound.Play();
		Destroy (spawnedBulletEffect, 3);
		Destroy (spawnedBloodEffect, 3);
	}
}
