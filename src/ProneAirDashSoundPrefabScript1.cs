/*
 * Plays a dash sound that fades in while Mover.isAirDashingProne is true. Once the flag clears, it
 * fades out and destroys itself half a second later.
 */
using UnityEngine;

public class ProneAirDashSoundPrefabScript1 : MonoBehaviour
{

	private AudioSource myAudioSource;
	public AudioClip mySoundClip;
	private float myVolume;
	private bool volumeBool;
	public float maxVolume;
	private float peakVolume;

	// Use this for initialization
	void Start()
	{
		myAudioSource = this.GetComponent<AudioSource>();
		myVolume = 0;
		myAudioSource.volume = myVolume;
		myAudioSource.PlayOneShot(mySoundClip);

	}

	// Update is called once per frame
	void Update()
	{
		myAudioSource.volume = myVolume;

		// The fade-in adds 0.015 per frame, so reaching a maxVolume of 0.6 takes 40 frames. The
		// fade-out subtracts a tenth of peakVolume, which FadeAndDestroy captures.
		if (volumeBool == false && myVolume < maxVolume)
		{
			myVolume += 0.015f;
		}

		if (volumeBool == true && myVolume > 0)
		{
			myVolume -= (peakVolume / 10);
		}

		if(Mover.isAirDashingProne == false && volumeBool == false)
		{
			FadeAndDestroy();
		}
	}

	void FadeAndDestroy()
	{
		peakVolume = myVolume;
		volumeBool = true;
		Destroy(this.gameObject, 0.5f);
	}
}
