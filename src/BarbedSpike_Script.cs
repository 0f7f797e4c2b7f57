/*
 * Waits until a raycast of castRange units along its up axis hits something on myLayerMask, then
 * switches to the looping animation, enables the colour lerp, schedules its own destruction in 10
 * seconds and turns to face target every physics step. After delayTime seconds it also flies along
 * its facing at speed, and touching a Player-tagged collider spawns myExplosion and destroys it.
 */
using UnityEngine;

public class BarbedSpike_Script : MonoBehaviour {
    
    Rigidbody2D rb;

    public LayerMask myLayerMask;

    public Transform explosionSpawnPoint;

    Animator anim;

    public GameObject myExplosion;

    public Transform target;

    bool firstTrigger;
    bool secondTrigger;

    public float speed;

    ColorLerpScript SCLS;

    float castRange = 5f;
    float delayTime = 0.5f;

	// Use this for initialization
	void Start () {

        SCLS = GetComponentInChildren<ColorLerpScript>();

        rb = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        anim.Play("Jetman_BarbedSpike_NonLooping");

        if (!target)
        {
            // Only searched when no target was assigned in the Inspector.
            target = GameObject.Find("ChibiCaldavel_Prefab").transform;
        }
		
	}
	
	void FixedUpdate () {

        if (firstTrigger == false) 
        {

            var hit = Physics2D.Raycast(transform.position, transform.up, castRange, myLayerMask);

            if (hit.collider != null)
            {
                firstTrigger = true;
                Invoke("setSecondTrigger", delayTime);
                anim.Play("Jetman_BarbedSpike_Looping");
                Destroy(gameObject, 10);

                SCLS.enabled = true;
                
            }

        }

        if (firstTrigger == true)
        {

            transform.up = target.transform.position - transform.position;

        }

        if (secondTrigger == true)
        {
            rb.velocity = transform.up * speed;

        }

	}

    void setSecondTrigger()
    {
        secondTrigger = true;
    }

    void OnDisable()
    {


        // Stops a pending setSecondTrigger call so a disabled spike does not launch later.
        CancelInvoke();

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player")
        {

            Instantiate(myExplosion, explosionSpawnPoint.position, Quaternion.identity);
            Destroy(gameObject);

        }

    }
}
