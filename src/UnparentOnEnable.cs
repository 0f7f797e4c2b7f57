/*
 * Detaches the object from its parent whenever it becomes enabled.
 */
using UnityEngine;

public class UnparentOnEnable : MonoBehaviour
{
    void OnEnable()
    {
        transform.parent = null;
    }
}
