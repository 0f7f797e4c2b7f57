/*
 * Fades a black sprite according to how close the player is to centerPoint. It lowers this object
 * while the player stands in its trigger far from the centre, and raises it back when they leave.
 * All the work runs in FixedUpdate, and the player transform is looked up by name once and then
 * cached.
 */
using UnityEngine;


public class ConcertOcean_Script : MonoBehaviour {

    public Transform centerPoint;
    public float fadeBuffer;
    public SpriteRenderer spRend;
    private float distanceToCenter;
    private Transform playerTransform;
    private float initialY;
    private bool sinkingBool;
    public float maxSinkage;
    public float sinkRate;
    bool riseDelayBool;
    private bool sinkingEnabled;

    private float fadeAmount;

	// Use this for initialization
	void Start()
    {
        initialY = transform.position.y;

	}
	
    void FixedUpdate()
    {
        // Centrality & Fade Handling

        // First Check if the player reference is null. If its not, then run calculations.
        if (playerTransform != null)
        {
            distanceToCenter = Vector3.Distance(playerTransform.position, centerPoint.position);
                     
            // Alpha is (255 − 40 × distance + fadeBuffer), clamped to 0–255 and scaled to 0–1.
            // With fadeBuffer 0, a distance of 3 gives 135/255 ≈ 0.53, and from about 6.4 units
            // out the sprite is fully clear.
            fadeAmount =  Mathf.InverseLerp(0, 255, Mathf.Clamp((255 - (distanceToCenter * 40) + fadeBuffer), 0, 255));

            spRend.color = new Color(0, 0, 0, fadeAmount);

            // The ocean can only sink when the player is far enough from the center.
            if (distanceToCenter > 18)
            {
                sinkingEnabled = true;
            }
            else
            {
                sinkingEnabled = false;
            }
        }

        // If the player is null, then find the player.
        else
        {
            // Until this lookup succeeds, sinkingEnabled stays false. If no object has that name,
            // Find returns null and reading transform throws.
            playerTransform = GameObject.Find("Caldavel").transform;
        }


        // Sinking Function
        if (sinkingBool == true)
        {
            if (transform.position.y > initialY - maxSinkage && sinkingEnabled == true)
            {
                // Moves down by sinkRate per fixed step, so it can pass the floor by less than one
                // step.
                transform.position = new Vector3(transform.position.x, transform.position.y - (sinkRate), transform.position.z);
            }
        }

        // Ascending Function
        if (sinkingBool == false)
        {
            if (transform.position.y < initialY)
            {
                // Rises five times faster than it sinks, and may overshoot initialY by less than
                // one step.
                transform.position = new Vector3(transform.position.x, transform.position.y + (sinkRate*5), transform.position.z);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
            sinkingBool = true;
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
            sinkingBool = false;
    }

    

}
