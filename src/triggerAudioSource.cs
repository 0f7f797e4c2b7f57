/*
 * Plays the object's AudioSource each time the object is enabled. Awake caches it before the first
 * OnEnable.
 */
using UnityEngine;

public class triggerAudioSource : MonoBehaviour


{
    
    AudioSource myAudio;
    // Use this for initialization
    void Awake () {

        myAudio = this.gameObject.GetComponent<AudioSource>();

    }
	
	void OnEnable ()
    {

        myAudio.Play();

        
    }
}
