/*
 * While the object is selected in the editor, draws a debug line from it to otherObject, if one is
 * assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawRayBetweenObjects : MonoBehaviour

{

    public Transform otherObject;

    void OnDrawGizmosSelected()

    {
        if (otherObject)
        {
            Debug.DrawRay(transform.position, otherObject.transform.position - transform.position);
        }
    }
}
