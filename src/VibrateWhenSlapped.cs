/*
 * Shakes the object sideways around its local rest position for half a second after a player
 * projectile enters its trigger, then snaps it back to rest.
 */
using UnityEngine;

public class VibrateWhenSlapped : MonoBehaviour
{
    int directionInt;
    float amplitude = 0.06f;
    float speed = 0.06f;
    bool isVibrating = false;

    Vector3 initialPosition;

    float moveAmount = 0f;
    bool moveDirection = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // Hits that arrive while it is already vibrating are ignored, so a second hit cannot
        // schedule another reset.
        if(other.CompareTag("PlayerProjectileTag") && (isVibrating == false))
        {
            isVibrating = true;
            Invoke("ResetBool", 0.5f);
        }
    }

    void OnEnable()
    {
        // The rest position is captured on enable, so any move made while the component is enabled
        // is undone by the next reset.
        initialPosition = transform.localPosition;
    }

    void OnDisable()
    {
        CancelInvoke();
        // The cancelled reset is done now, so the object rests before OnEnable takes its place again.
        if (isVibrating) ResetBool();
    }

    void ResetBool()
    {
        isVibrating = false;
        transform.localPosition = initialPosition;
    }

    void Update()
    {
        if(isVibrating)
        {
            // Each frame writes last frame's offset. Because the step equals the amplitude, the
            // offset cycles 0, -0.06, 0, 0.06, and that phase carries over from one hit to the
            // next.
            transform.localPosition = new Vector3(initialPosition.x + moveAmount, initialPosition.y, initialPosition.z);
            if(moveDirection)
            {
                moveAmount += speed;
                if(moveAmount >= amplitude)
                {
                    moveDirection = false;
                }
            }
            else
            {
                moveAmount -= speed;
                if(moveAmount <= -amplitude)
                {
                    moveDirection = true;
                }
            }
        }
    }
}
