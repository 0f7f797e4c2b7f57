/*
 * Animates one colour property of this renderer's material from a start colour toward TargetColor.
 * OnEnable picks the start colour, from CustomInitialColor or from the material. It also picks the
 * property to drive: emission or base, on a triplanar or a standard shader. Update then either
 * ramps the blend factor up each frame or ping-pongs it between 0 and 1 over time, and writes the
 * blended colour back.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class ColorLerpScript : MonoBehaviour
{
    public bool offsetTimeBool;
    float offsetTimeFloat;

    /// <summary>
    /// Transparent black unless OnEnable reads or sets another start colour.
    /// </summary>
    Color InitialColor = new Color(0, 0, 0, 0);
    public Color TargetColor;

    float lerpDuration;
    public float speed = 1f;
    public float speedRandomizationAmount;
    float randomOffset;


    Color LerpedColor;

    public bool singleLerp;
    Material mat;
    Renderer rend;

    public bool triplanarTextureMode;
    public bool setEmissionColor;
    public bool setInitialColor;
    public Color CustomInitialColor;

    private void OnEnable()
    {
        lerpDuration = 0;
        // Picked once per enable within [−amount, amount]; it shifts the ping-pong phase only when
        // offsetTimeBool is set.
        randomOffset = UnityEngine.Random.Range(-speedRandomizationAmount, speedRandomizationAmount);
        rend = GetComponent<Renderer>();
        // Renderer.material gives this renderer its own material instance, so the colour changes
        // affect only this object.
        mat = rend.material;

        if (setEmissionColor)
        {
            if (triplanarTextureMode)
            {
                InitialColor = mat.GetColor("_TopEmissionColor");
            }
            else
            {
                InitialColor = mat.GetColor("_EmissionColor");
            }
        }

        // CustomInitialColor takes priority over the emission colour read above; the base colour
        // is read only when neither option is set.
        if (setInitialColor)
        {
            InitialColor = CustomInitialColor;
        }
        
        else if (!setEmissionColor)
        {
            if (triplanarTextureMode)
            {
                InitialColor = mat.GetColor("_TopColor");
            }
            else
            {
                InitialColor = mat.GetColor("_Color");
            }
        }

    }

    void Update()
    {
        if (singleLerp)
        {
            // Advances by speed each frame, not each second. Color.Lerp clamps the factor at 1, so
            // with speed 0.02 the target is reached after 50 frames and then held.
            lerpDuration += speed;
        }
        else
        {
            if (offsetTimeBool)
            {
                offsetTimeFloat = Time.time;

                // Example: with speed 0.5 and offset 0.2 at t = 3 s, the input 1.7 ping-pongs to
                // 0.3.
                lerpDuration = Mathf.PingPong(offsetTimeFloat * speed + randomOffset, 1);
            }
            else
            {
                lerpDuration = Mathf.PingPong(Time.time * speed, 1);
            }
        }
        
        

        // The property written matches the one read in OnEnable, unless setInitialColor supplied
        // the start colour.
        if (setEmissionColor)
        {
            LerpedColor = Color.Lerp(InitialColor, TargetColor, lerpDuration);
            

            if (triplanarTextureMode)
            {
                mat.SetColor("_TopEmissionColor", LerpedColor);
            }
            else
            {
                mat.SetColor("_EmissionColor", LerpedColor);
            }
        }

        else
        {
            LerpedColor = Color.Lerp(InitialColor, TargetColor, lerpDuration);
            

            if (triplanarTextureMode)
            {
                mat.SetColor("_TopColor", LerpedColor);
            }
            else
            {
                mat.SetColor("_Color", LerpedColor);
            }
            
        }
    }
}
