 /*
  * On a collision from an object named with Airship_Root, moves it to its mirrored x and z
  * position, shifted 100 units inward.
  */
 using UnityEngine;
 
 public class WorldMap_LoopingWarp : MonoBehaviour {
 
     private float xOffset = 100.0f;
     private float zOffset = 100.0f;
 
     void OnCollisionEnter (Collision col)
     {
         if (col.gameObject.name.Contains("Airship_Root"))
         {            
             // Offsets take the position's sign, so x 450 becomes -450 + 100 = -350.
             xOffset *= Mathf.Sign(col.gameObject.transform.position.x);
             zOffset *= Mathf.Sign(col.gameObject.transform.position.z);
             col.gameObject.transform.position = new Vector3(col.gameObject.transform.position.x * -1 + xOffset, col.gameObject.transform.position.y, col.gameObject.transform.position.z * -1 + zOffset);
             Debug.Log("world_map_loop");
             Debug.Log(col.gameObject.name);
             // Restore magnitudes, since the sign multiplication overwrote both fields.
             xOffset = 100f;
             zOffset = 100f;
         }
     }
 }
