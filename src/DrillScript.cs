/*
 * Animates a drill by scrolling its texture through a repeating cycle: a fast up phase, a
 * one-second hold, then a slow down phase, with moveAmount tracked between ±amplitude. When
 * ignoreVariables is off, the ORK variable DrillMode gates it: Active runs the cycle and removes
 * drill bits, Complete destroys the main drill, and any other value hides it. The cycle code
 * appears twice, once per path, so a change must be made in both.
 */
using UnityEngine;

public class DrillScript : MonoBehaviour {
    
    private Renderer rend;
    Vector3 initialPosition;
    /// <summary>
    /// Scroll rate per second and moveAmount step size. Start stores 1.5 as initialSpeed and begins
    /// at six times that, 9.
    /// </summary>
    private float scrollSpeed = 1.5f;
    private float amplitude = 200;
    private float moveAmount;
    /// <summary>
    /// False means the up phase, so a new drill starts by moving up.
    /// </summary>
    private bool moveDirection;
    private float initialSpeed;
    /// <summary>
    /// Set when the up phase ends. While true, the down phase neither scrolls nor counts, which
    /// holds the drill for one second until resetMovement clears it.
    /// </summary>
    private bool hitBottom;
    private VibratorVariableSpeed vibe;
    public bool drillBit;
    public bool ignoreVariables;
    // Use this for initialization

    void Start () {

        rend = GetComponent<Renderer>();

        if (GetComponent<VibratorVariableSpeed>())
        {
            vibe = GetComponent<VibratorVariableSpeed>();
        }

        initialSpeed = scrollSpeed;
        scrollSpeed = scrollSpeed * 6;
    }

    void FixedUpdate() {
        if (!ignoreVariables)
        {
            // Main Drill
            if (!drillBit)
            {
                // Boss has been complete, delete the drill
                if (ORKFramework.ORK.Game.Variables.Check("DrillMode", "Complete"))
                {
                    Destroy(gameObject);
                }

                if (ORKFramework.ORK.Game.Variables.Check("DrillMode", "Active"))
                {
                    // If its moving down
                    if (moveDirection)
                    {
                        rend.enabled = true;
                        if (hitBottom == false)
                        {
                            float offset = Time.time * -scrollSpeed;
                            rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
                            moveAmount += scrollSpeed;

                            // The down phase adds 1.5 per step, so from -202.5 it takes 269 steps
                            // to reach 201. The speed then jumps back to 9.
                            if (moveAmount >= amplitude)
                            {
                                moveDirection = false;
                                scrollSpeed = scrollSpeed * 6;
                            }
                        }

                    }


                    // Moving Up
                    else
                    {

                        rend.enabled = true;
                        float offset = Time.time * scrollSpeed;
                        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
                        // The up phase subtracts half the speed, 4.5 per step. From the starting 0
                        // it passes -200 on the 45th step, at -202.5.
                        moveAmount -= scrollSpeed / 2;

                        if (moveAmount <= -amplitude)
                        {
                            moveDirection = true;
                            hitBottom = true;
                            scrollSpeed = initialSpeed;
                            // initialSpeed is restored before the hold, so the down phase runs at
                            // 1.5, one sixth of the up speed.
                            Invoke("resetMovement", 1);

                            // The optional vibrator is switched on at each bottom and is never
                            // switched off here.
                            if (vibe != null)
                                vibe.enabled = true;
                        }

                    }
                }

                else
                {
                    // Any DrillMode value other than Active hides the main drill without resetting
                    // its cycle.
                    rend.enabled = false;
                }
            }


            // Deactivate the drillBits
            if (drillBit && ORKFramework.ORK.Game.Variables.Check("DrillMode", "Active"))
            {
                // Drill bits exist only until DrillMode becomes Active.
                Destroy(gameObject);
            }
        }

        // Ignore Conditions
        if (ignoreVariables)
        {
            // If its moving down
            if (moveDirection)
            {
                rend.enabled = true;
                if (hitBottom == false)
                {
                    float offset = Time.time * -scrollSpeed;
                    rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
                    moveAmount += scrollSpeed;

                    if (moveAmount >= amplitude)
                    {
                        moveDirection = false;
                        scrollSpeed = scrollSpeed * 6;
                    }
                }

            }


            // Moving Up
            else
            {

                rend.enabled = true;
                float offset = Time.time * scrollSpeed;
                rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
                moveAmount -= scrollSpeed / 2;

                if (moveAmount <= -amplitude)
                {
                    moveDirection = true;
                    hitBottom = true;
                    scrollSpeed = initialSpeed;
                    Invoke("resetMovement", 1);

                    if (vibe != null)
                        vibe.enabled = true;
                }

            }
        }
    }


    void resetMovement()
    {
        // Ends the hold so the down phase can start.
        hitBottom = false;
    }
}
