/*
 * Parents this object to the first MovingPlatform-tagged trigger it enters so it rides along. It
 * unparents only on leaving that same platform, so exits from other platforms are ignored.
 */
using UnityEngine;

public class Moving_Platform_2D_BombVersion_Script : MonoBehaviour
{
    public bool bombInside2D;

    void Start()
    {
        bombInside2D = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!bombInside2D && other.gameObject.tag == "MovingPlatform")
        {
            gameObject.transform.SetParent(other.gameObject.transform);
            bombInside2D = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "MovingPlatform" && transform.parent == other.transform)
        {
            gameObject.transform.SetParent(null);
            bombInside2D = false;
        }
    }

    //this resets the variable just in case.
    void OnDisable()
    {
        // Only the flag is reset; the parent stays unchanged.
        bombInside2D = false;
    }

}
