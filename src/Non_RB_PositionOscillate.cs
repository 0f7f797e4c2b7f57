/*
 * Moves the object back and forth along one local axis without physics. OnEnable records the local
 * start position, may randomize amplitude, offset and starting direction, and may shift the phase
 * by world x. Each fixed step, FixedUpdate places the object at the start plus moveAmount on the
 * chosen axis: X takes priority over Z, and Y is the default. It then moves moveAmount by speed
 * and reverses once it reaches plus or minus amplitude.
 */
using UnityEngine;



public class Non_RB_PositionOscillate : MonoBehaviour
{
    public bool offsetX = true;

    [Header("Only oscillate on one axis.")]
    [Header("Oscillates on Y if X and Z are false.")]
    public bool oscillateOnXAxis;
    public bool oscillateOnZAxis;

    private Vector3 initialPosition;
    private float moveAmount;
    private bool moveDirection;
    public float amplitude;
    public float speed;
    public bool randomize;
    public float randomizeAmount;
    public bool randomizeInitialDirection;

    private int randomBinary;
    private float lerpNum;
    

    private float addThisNumberToMoveAmount;

    private void OnEnable()
    {
        initialPosition = transform.localPosition;

        if (randomize)
        {
            moveAmount += Random.Range(0f, randomizeAmount);
            // Adds up to three times itself, so amplitude ends between 1x and 4x; each re-enable
            // compounds this.
            amplitude += Random.Range(0f, amplitude * 3f);
        }

        if (randomizeInitialDirection)
        {
            randomBinary = Random.Range(0, 2);

            if (randomBinary == 1)
            {
                moveDirection = true;
            }
        }

        if (offsetX)
        {
            // A phase taken from world x keeps neighbouring objects out of step: amplitude 1 at x
            // 5.5 adds Repeat(5.5, 4) = 1.5.
            addThisNumberToMoveAmount = Mathf.Repeat(transform.position.x, amplitude * 4f);
            moveAmount += addThisNumberToMoveAmount;
        }
    }

    void FixedUpdate()
    {
        if (oscillateOnXAxis)
        {
            transform.localPosition = new Vector3(initialPosition.x + moveAmount, initialPosition.y, initialPosition.z);
        }
        else if (oscillateOnZAxis)
        {
            transform.localPosition = new Vector3(initialPosition.x, initialPosition.y, initialPosition.z + moveAmount);
        }
        else
        {
            transform.localPosition = new Vector3(initialPosition.x, initialPosition.y + moveAmount, initialPosition.z);
        }

        if (moveDirection)
        {
            moveAmount += speed;
            if (moveAmount >= amplitude)
            {
                moveDirection = false;
            }
        }
        else
        {
            moveAmount -= speed;
            if (moveAmount <= -amplitude)
            {
                moveDirection = true;
            }
        }



    }
}
