/*
 * Applies playSpeed to the sibling Animator's playback speed each time this component is enabled.
 */
using UnityEngine;

public class SetAnimationSpeed : MonoBehaviour {
    public float playSpeed = 1;
	
    void OnEnable ()
    {
        GetComponent<Animator>().speed = playSpeed;
		
	}
}
