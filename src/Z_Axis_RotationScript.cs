 /*
  * Spins its object about local z by spinRate degrees each physics step.
  */
 using UnityEngine;
 
 public class Z_Axis_RotationScript : MonoBehaviour
 {
     public float spinRate = 0.1f;
 
     void FixedUpdate ()
     {
         transform.Rotate(Vector3.forward * spinRate);
     }
 }
