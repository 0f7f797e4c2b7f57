/*
 * Plays the glide clip once, raising the volume by 0.015 per frame up to maxVolume. It fades out
 * and destroys the object on grounding, release of Jump or an air dash.
 */
using UnityEngine;

public class GlideSoundPrefabScript : MonoBehaviour {

	AudioSource glideSoundAudioSource;
	public AudioClip glideSoundClip;

	float myVolume;
	bool volumeBool;

	bool endingBool;
	public float maxVolume;

	float peakVolume;

	// Use this for initialization
	void Start () {
		glideSoundAudioSource = GetComponent<AudioSource> ();
		myVolume = 0f;
		glideSoundAudioSource.volume = myVolume;

		glideSoundAudioSource.PlayOneShot(glideSoundClip);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Abort if air dashing
		if (Mover.isAirDashingProne && !endingBool) {
			endingBool = true;
			FadeAndDestroy ();
		}


		// Set Volume
		glideSoundAudioSource.volume = myVolume;

		// Control Timer
		if (!volumeBool && myVolume < maxVolume) {
			myVolume += 0.015f;
		}

		if (volumeBool && myVolume > 0f) {
			// Each frame removes a tenth of the volume captured when fading began, so the sound is
			// silent after about ten frames.
			myVolume -= peakVolume / 10f;
		}

		if (Check_If_Grounded.isGrounded || !LanvaNex.GetButton ("Jump")) {
			// The flag stops a second FadeAndDestroy call from resetting peakVolume to the already
			// lowered volume.
			if (!endingBool) {
				endingBool = true;
				FadeAndDestroy ();
			}
		}
	}

	void FadeAndDestroy(){
		peakVolume = myVolume;
		volumeBool = true;

		Destroy (this.gameObject, 0.5f);
	}
}
