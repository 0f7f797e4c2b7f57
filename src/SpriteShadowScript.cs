/*
 * Turns shadow casting on for this object's SpriteRenderer while the component is enabled and off
 * when it is disabled, and never lets it receive shadows. ExecuteInEditMode makes this apply in
 * the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteShadowScript : MonoBehaviour 
{
	SpriteRenderer rend;
	
	// Use this for initialization
	private void OnEnable () 
	{
		rend = GetComponent<SpriteRenderer>();
		rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		rend.receiveShadows = false;
	}
	
	private void OnDisable()
	{
		rend = GetComponent<SpriteRenderer>();
		rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		rend.receiveShadows = false;
	}
}
