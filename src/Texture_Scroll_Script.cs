/*
 * Scrolls a material texture continuously by setting its offset from elapsed time. The scroll runs
 * along V when rotateAxis is set and along U otherwise. With triplanarTexture, "_TopMainTex"
 * scrolls in step with "_MainTex".
 */
using UnityEngine;

public class Texture_Scroll_Script : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public Renderer rend;
    public bool rotateAxis;
    public bool triplanarTexture;


    void Start()
    {
        // This replaces any renderer assigned in the inspector with the Renderer on this object.
        rend = GetComponent<Renderer>();
    }

    void Update()
    {

        // The offset is set absolutely rather than added each frame. At scrollSpeed 0.5, after 4 s
        // the offset is 2, which on a repeating texture looks the same as 0.
        float offsetX = Time.time * scrollSpeed;


        //******************************************************
        //ROTATE DIRECTION
        //******************************************************

        //ROTATE ALONG X AXIS (VERTICAL ROTATION)
        if (rotateAxis)
        {
            if (triplanarTexture)
            {
                // Accessing rend.material gives this renderer its own material instance, so other
                // objects that share the material do not scroll.
                rend.material.SetTextureOffset("_TopMainTex", new Vector2(0, offsetX));
                rend.material.SetTextureOffset("_MainTex", new Vector2(0, offsetX));

            }
            else
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(0, offsetX));

            }
            //ROTATE ALONG Y AXIS (HORIZONTAL ROTATION)
        }
        else
        {

            if (triplanarTexture)
            {
                rend.material.SetTextureOffset("_TopMainTex", new Vector2(offsetX, 0));
                rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));

            }
            else
            {
                rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));

            }




        }



    }
}
