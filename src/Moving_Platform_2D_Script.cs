/*
 * Parents the object to a MovingPlatform-tagged trigger it enters and unparents it on exit, giving
 * platforms whose name contains Carpet precedence. While onCarpet is set, other platforms neither
 * take nor release it. Both flags are static, so every instance shares them.
 */
using UnityEngine;

public class Moving_Platform_2D_Script : MonoBehaviour
{
    public static bool inside2D;
    //SKATEBOARD MECHANICAL CHECKERS
    public static bool onCarpet;

    void Start()
    {
        inside2D = false;
        onCarpet = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (inside2D == false && other.gameObject.CompareTag("MovingPlatform"))
        {
            //SkateboardPusher
            if (other.gameObject.name.Contains("Carpet"))
            {
                // Entering a carpet still requires inside2D to be false, so a carpet entered while
                // already on another platform is ignored.
                onCarpet = true;
                gameObject.transform.SetParent(other.gameObject.transform);
                inside2D = true;
            }

            else if (onCarpet == false)
            {
                gameObject.transform.SetParent(other.gameObject.transform);
                inside2D = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "MovingPlatform")
        {
            //SkateboardPuller_OverBucket

            if (other.gameObject.name.Contains("Carpet"))
            {
                // Leaving the carpet clears onCarpet first so the check below can release the
                // object.
                onCarpet = false;
            }

            if (onCarpet == false && transform.parent == other.transform)
            {
                gameObject.transform.SetParent(null);
                inside2D = false;
            }
        }
    }
}
