/*
 * Rocks the object back and forth about its x axis. Each frame, LateUpdate moves the x angle by
 * wobbleSpeed degrees and reverses direction every wobbleDuration seconds.
 */
using UnityEngine;

public class SpriteWobbleScript : MonoBehaviour 
{
    public float wobbleDuration = 3f;
    public float wobbleSpeed = 0.1f;
    private bool wobbleDirection = false;
    private float nextFire;
    private float wobbleRandomDuration;
    private float wobbleRandomSpeed;


	// Use this for initialization
	void Start ()
    {
        // With the defaults, the duration becomes 3–9 s and the speed 0.08–0.12 degrees per frame.
        wobbleRandomDuration = Random.Range(1.0f, 3.0f);
        wobbleRandomSpeed = Random.Range(0.8f, 1.2f);

        wobbleSpeed *= wobbleRandomSpeed;
        wobbleDuration *= wobbleRandomDuration;
	}

    void LateUpdate()
    {        
        WobbleMethod();

        // nextFire starts at 0, so the first frame flips the direction to increasing.
        if(Time.time > nextFire)
        {
            wobbleDirection = !wobbleDirection;
            nextFire = Time.time + wobbleDuration;
        }
    }

    void WobbleMethod()
    {
        if(wobbleDirection)
        {
            transform.eulerAngles += new Vector3(wobbleSpeed, 0, 0);

        }

        else
        {
            transform.eulerAngles -= new Vector3(wobbleSpeed, 0, 0);

        }

    }
}
