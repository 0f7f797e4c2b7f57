using UnityEngine;

public class Chibi_Enemy_FadeInOnSpawn : MonoBehaviour {
	public SpriteColorLerpScript SCLS;

	// Use this for initialization
	void OnEnable () 
	{
		SCLS = GetComponent<SpriteColorLerpScript> ();
		SCLS.enabled = true;
		Invoke ("setTag", 1f);
	}

	void setTag()
	{
		gameObject.tag = "Enemy";
	}
	
}
