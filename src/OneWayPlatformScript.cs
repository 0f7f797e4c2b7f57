/*
 * Turns off this object's first Collider while a Player-tagged collider is inside its trigger, and
 * turns it back on when that collider leaves.
 */
using UnityEngine;

public class OneWayPlatformScript : MonoBehaviour {

    Collider col;

	// Use this for initialization
	void Start ()
    {
        col = GetComponent<Collider>();
    }

    void OnTriggerEnter( Collider other )
    {
        if (other.gameObject.tag == "Player")
        {
            col.enabled = false;
        }
    }

    void OnTriggerExit( Collider other )
    {
        if (other.gameObject.tag == "Player")
        {
            col.enabled = true;
        }
    }
}
