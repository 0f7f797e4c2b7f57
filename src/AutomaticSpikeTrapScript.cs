/*
 * Raises the object one unit straight up from its start and lowers it again on a two-second cycle.
 * A rise begins only when the trap sits at its start and the offset clock passes nextSpike, and
 * Retract, invoked one second later, flips it to returning. timingOffset shifts when each cycle
 * starts.
 */
using UnityEngine;

public class AutomaticSpikeTrapScript : MonoBehaviour {

    float spikeRate = 2f;
    private float nextSpike;
    public float timingOffset;
    private float adjustedTime;

    private Vector3 initialPosition;
    public float speed = .01f;
    private float startTime;
    private float journeyLength;
    private bool triggered;
    public LayerMask myLayerMask;

    private Vector3 targetPosition;


	// Use this for initialization
	void Start () {

        targetPosition = transform.position + Vector3.up;
        initialPosition = transform.position;
        journeyLength = Vector3.Distance(initialPosition, targetPosition);
        adjustedTime = timingOffset;

	}
	
	// Update is called once per frame
	void Update () {

        // Both nextSpike and startTime are taken from this shifted clock.
        adjustedTime = Time.time - timingOffset;

        if (triggered == false && transform.position == initialPosition && adjustedTime > nextSpike) 
        {

            nextSpike = adjustedTime + spikeRate;
            triggered = true;
            startTime = adjustedTime;
            Invoke("Retract", spikeRate/2);

        }


        if (triggered == true) 
        {

            float distCovered = (adjustedTime - startTime) * speed;
            float fracJourney = distCovered / journeyLength;
            transform.position = Vector3.Lerp(initialPosition, targetPosition, fracJourney);

        }
        else if(initialPosition != transform.position)
        {

            float distCovered = (adjustedTime - startTime) * speed;
            float fracJourney = distCovered / journeyLength;
            // Lerps from the current position, not the start, so each frame closes a growing
            // fraction of the remaining gap; once fracJourney reaches 1 it lands exactly on
            // initialPosition, which the rise condition needs.
            transform.position = Vector3.Lerp(transform.position, initialPosition, fracJourney);
        }
		
	}

    void Retract()
    {

        startTime = adjustedTime;
        triggered = false;

    }

}
