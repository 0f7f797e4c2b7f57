/*
 * Tints the sprite in five steps as the player touches it. Each 2D trigger entry by a
 * Player-tagged collider advances a stage, capped at 5, and Update applies the matching colour,
 * fully transparent at stage 0.
 */
using UnityEngine;

public class OC_Sand_Script : MonoBehaviour
{
    public Color color1;
    public Color color2;
    public Color color3;
    public Color color4;
    public Color color5;
    private int colorStage;

    void OnTriggerEnter2D(Collider2D other)
    {
        // The cap keeps colorStage within the 0–5 range that Update handles.
        if (other.CompareTag("Player") && colorStage < 5)
        {
            colorStage++;
        }
    }

    private void Update()
    {
        if (colorStage == 0)
        {
            GetComponent<SpriteRenderer>().color = Color.clear;
        }
        if (colorStage == 1)
        {
            GetComponent<SpriteRenderer>().color = color1;
        }
        if (colorStage == 2)
        {
            GetComponent<SpriteRenderer>().color = color2;
        }
        if (colorStage == 3)
        {
            GetComponent<SpriteRenderer>().color = color3;
        }
        if (colorStage == 4)
        {
            GetComponent<SpriteRenderer>().color = color4;
        }
        if (colorStage == 5)
        {
            GetComponent<SpriteRenderer>().color = color5;
        }
    }
}
