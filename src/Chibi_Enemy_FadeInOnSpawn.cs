/*
 * Each enable turns on ColorLerpScript and, one second later, retags this object as "Enemy".
 */
using UnityEngine;

public class Chibi_Enemy_FadeInOnSpawn : MonoBehaviour {
	public ColorLerpScript SCLS;

	// Use this for initialization
	void OnEnable () 
	{
		SCLS = GetComponent<ColorLerpScript> ();
		SCLS.enabled = true;
		Invoke ("setTag", 1f);
	}

	void setTag()
	{
		gameObject.tag = "Enemy";
	}
	
}
