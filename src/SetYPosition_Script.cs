/*
 * At start, sets the world-space Y to yPosition and keeps X and Z.
 */
using UnityEngine;

public class SetYPosition_Script : MonoBehaviour
{

    public float yPosition;


    // Use this for initialization
    void Start()
    {


        transform.position = new Vector3(transform.position.x, yPosition, transform.position.z);

    }


}
