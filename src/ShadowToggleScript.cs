/*
 * Applies hard-only or disabled shadows from a saved ORK bool, then destroys its object after half
 * a second.
 */
using UnityEngine;

public class ShadowToggleScript : MonoBehaviour
{
    void Start()
    {
		if (ORKFramework.ORK.Game.Variables.GetBool("ORK_ShadowsBool") == true) {
			QualitySettings.shadows = ShadowQuality.HardOnly;
		}else{
			QualitySettings.shadows = ShadowQuality.Disable;
		}
        Destroy(gameObject, 0.5f);
    }
}
