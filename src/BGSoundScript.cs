using UnityEngine;

/// <summary>
/// Keeps a single music object across scene loads; any later copy destroys itself.
/// </summary>
public class BGSoundScript : MonoBehaviour {

	public static BGSoundScript instance;

	void Awake()
	{
		// Called before the instance check, so a duplicate is marked persistent and then destroyed
		// straight away.
		DontDestroyOnLoad(this);
		
		if(!instance)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
