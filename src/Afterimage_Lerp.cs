/*
 * Fades the renderer's material from its starting colour to the same colour with zero alpha; Lerp
 * clamps at 1, so at speed 2 it is fully transparent after 0.5 seconds and stays so.
 */
using UnityEngine;

public class Afterimage_Lerp : MonoBehaviour
{
    float speed = 2f;
    Color InitialColor;
    Color32 TargetColor;
    float lerpDuration;
    Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
        InitialColor = rend.material.color;
        TargetColor = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, 0);
    }
    void Update()
    {
        lerpDuration += Time.deltaTime * speed;
        rend.material.color = Color.Lerp(InitialColor, TargetColor, lerpDuration);
    }
    void OnDestroy()
    {
        // The copy that rend.material made goes with the trail.
        if (rend) Destroy(rend.material);
    }
}  
