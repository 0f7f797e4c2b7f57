/*
 * Applies the resolution and fullscreen mode stored in ORK game variables, then destroys its own
 * object after 0.5s.
 */
using UnityEngine;
using ORKFramework;

public class SetResolution_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Screen.SetResolution((int)ORK.Game.Variables.GetFloat("ORK_ResolutionWidth"), (int)ORK.Game.Variables.GetFloat("ORK_ResolutionHeight"), ORK.Game.Variables.GetBool("ORK_FullScreenGameVariable"));
		Destroy(this.gameObject,0.5f);
	}
}
