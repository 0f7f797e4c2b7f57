/*
 * Bounces a falling object tagged "Player" that enters this trigger. It plays a sound on the
 * player's AudioSource and applies an upward impulse that scales with the fall speed. It also sets
 * Mover.runningJump and raises the player's maxSpeed. It then plays a short trampoline animation
 * by switching child objects on and off. While isAnimating is set, further bounces are refused
 * until the animation sequence ends.
 */
using UnityEngine;
using Rewired;

public class TrampolineScript : MonoBehaviour {

    public float launchForce = 20;
    public AudioClip trampolineSound;
    private AudioSource myAudioSource;

    public GameObject TrampolineMediumDown;
    public GameObject TrampolineMid;
    public GameObject TrampolineDown;

    private bool isAnimating;

    private Mover myMover;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            
            // Only falls faster than 2 units per second bounce, and only when no animation is
            // running.
            if (other.GetComponent<Rigidbody>().velocity.y < -2  && isAnimating == false)
            {

                

                myAudioSource = other.GetComponent<AudioSource>();
                myAudioSource.PlayOneShot(trampolineSound, .5f);


                // The upward impulse is −velocity.y × launchForce. For example, falling at −5 with
                // launchForce 20 gives an impulse of 100 on Y.
                other.GetComponent<Rigidbody>().AddForce(0, other.GetComponent<Rigidbody>().velocity.y * -launchForce, 0, ForceMode.Impulse);
                AnimateTrampolineWeave();

                Mover.runningJump = true;

                // maxSpeed becomes initialMaxSpeed × runMultiplier, and nothing in this script
                // restores it.
                other.GetComponent<Mover>().maxSpeed = other.GetComponent<Mover>().initialMaxSpeed * other.GetComponent<Mover>().runMultiplier;

            }
        }


    }

    void AnimateTrampolineWeave()
    {
        isAnimating = true;
        // The frames run Down at 0 s, then MediumDown at 0.1 s, then Mid at 0.2 s, and Mid
        // switches off the other two. The lock is released at 0.2 s as well, so a new bounce can
        // start as soon as the last frame shows.
        Invoke("TrampDown", 0f);
        Invoke("TrampMediumDown", .1f);
        Invoke("TrampMid", .2f);
        Invoke("SetIsAnimatingToFalse", .2f);

    }
    void TrampMediumDown()
    {

        TrampolineMediumDown.SetActive(true);
        TrampolineMid.SetActive(false);

    }

    void TrampMid()
    {
        TrampolineMid.SetActive(true);
        TrampolineMediumDown.SetActive(false);
        TrampolineDown.SetActive(false);

    }

    void TrampDown()
    {

        TrampolineDown.SetActive(true);
        TrampolineMid.SetActive(false);

    }


    void SetIsAnimatingToFalse()
    {
        isAnimating = false;
    }

}
