using UnityEngine;

/// <summary>
/// The hit effects on object "ParticleList": the spark prefabs, the blood prefab and the hit sounds.
/// </summary>
public class AssignPArticleList : MonoBehaviour {

	public GameObject[] particlesList;
	public GameObject bloodParticle;
	public AudioSource HitSound;
	public AudioClip[] soundList;
}
