/*
 * Shows this object's renderer while an object whose name contains "Airship_Root" is inside the
 * trigger, and hides it when that object leaves.
 */
using UnityEngine;

public class ShieldEnergy_Script : MonoBehaviour {

    Renderer rend;

	// Use this for initialization
	void Start ()
    {
        rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}




    void OnTriggerEnter(Collider other)
    {
        // This is a substring match, so any name that includes the text counts.
        if(other.gameObject.name.Contains("Airship_Root"))
        {
            rend.enabled = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Contains("Airship_Root"))
        {
            rend.enabled = false;
        }
    }
}
