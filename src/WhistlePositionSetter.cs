/*
 * Stores the object's position at Start in ORK's WhistlePosition game variable.
 */
using ORKFramework;
using UnityEngine;

public class WhistlePositionSetter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ORK.Game.Variables.Set("WhistlePosition", gameObject.transform.position);
    }

  
}
