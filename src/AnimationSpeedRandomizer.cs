/*
 * On start, can give the Animator a random speed between the two limits and can restart
 * myStateName at a random point in its cycle.
 */
using UnityEngine;

public class AnimationSpeedRandomizer: MonoBehaviour {

	public float randomSpeedMax;
    public float randomSpeedMin;

    Animator anim; 

    public bool randomizeOffset;
    public bool randomizeSpeed;

    public string myStateName;

    void Start(){
    	anim = GetComponent<Animator>();
    	if(randomizeSpeed)
        {
            anim.speed = Random.Range(randomSpeedMin, randomSpeedMax);
        }

        if(randomizeOffset)
        {
            // Layer -1 with a random normalized time from 0 to 1, so copies do not play in step.
            anim.Play(myStateName, -1, Random.Range(0.0f, 1.0f));
        }
    }
}
