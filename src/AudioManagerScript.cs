/*
 * Plays a random clip from one of three arrays whenever another script raises the matching static
 * flag, clearing each flag as it is served so one raise gives one sound. The flags are static and
 * shared by every instance, and the two GF flags are only served and cleared while enableGF_Sounds
 * is true on this instance.
 */
using UnityEngine;

public class AudioManagerScript : MonoBehaviour {

    AudioSource myAudio;
    public AudioClip[] mazePathAudioClips;
    public AudioClip[] mazeGF_Up_audioClips;
    public AudioClip[] mazeGF_Down_audioClips;
    public static bool mazePathSoundBool;
    public static bool mazeGF_Up_SoundBool;
    public static bool mazeGF_Down_SoundBool;

    public bool enableGF_Sounds;

    // Use this for initialization
    void Start () {
        myAudio = GetComponent<AudioSource>();
		
	}
	
	// Update is called once per frame
	void Update () {

        if (mazePathSoundBool == true)
        {

            mazePathSoundBool = false;
            // Integer Range excludes the maximum, so the index runs from 0 to Length - 1.
            int randomClip = Random.Range(0, mazePathAudioClips.Length);
            myAudio.PlayOneShot(mazePathAudioClips[randomClip]);

        }

        if (enableGF_Sounds == true)
        {

            if (mazeGF_Up_SoundBool == true)
            {

                mazeGF_Up_SoundBool = false;
                int randomClip = Random.Range(0, mazeGF_Up_audioClips.Length);
                myAudio.PlayOneShot(mazeGF_Up_audioClips[randomClip]);


            }

            if (mazeGF_Down_SoundBool == true)
            {

                mazeGF_Down_SoundBool = false;
                int randomClip = Random.Range(0, mazeGF_Down_audioClips.Length);
                myAudio.PlayOneShot(mazeGF_Down_audioClips[randomClip]);


            }

        }



    }
}
