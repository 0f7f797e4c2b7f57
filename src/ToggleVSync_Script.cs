/*
 * Applies the saved vertical sync count at scene start, then destroys its object after half a
 * second.
 */
using UnityEngine;

public class ToggleVSync_Script : MonoBehaviour
{
    void Start()
    {
		QualitySettings.vSyncCount = (int)ORKFramework.ORK.Game.Variables.GetFloat("ORK_VSyncFloat");
		// Unity ignores targetFrameRate while vSyncCount is nonzero, so the saved rate is applied
		// only with sync off.
		if((int)ORKFramework.ORK.Game.Variables.GetFloat("ORK_VSyncFloat") == 0) {
			Application.targetFrameRate = (int)ORKFramework.ORK.Game.Variables.GetFloat("ORK_TargetFrameRate");
		}
		Destroy(gameObject, 0.5f);
    }
}
