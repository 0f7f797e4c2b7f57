/*
 * Moves an object tagged "Player" to a destination when it enters this trigger, either fully or
 * along a single axis. If teleportWaypoint is assigned, its position is read again on every entry,
 * so a waypoint that moves is followed.
 */
using UnityEngine;

public class TeleporterScript : MonoBehaviour {

    public Vector3 destinationCoordinates;

    public Transform teleportWaypoint;

    public bool maintainX;

    public bool maintainZ;


    // Use this for initialization
    void Start () {
		if (teleportWaypoint != null)
        {
            destinationCoordinates = teleportWaypoint.position;

        }
	}



    private void OnTriggerEnter(Collider other)
    {
        if (teleportWaypoint != null) destinationCoordinates = teleportWaypoint.position;




// The position is written as localPosition, so the destination is interpreted in the player's
// parent space.
if(other.gameObject.tag == "Player")
        {
            // maintainX keeps the player's X and Y and takes Z from the destination. maintainZ
            // keeps Y and Z and takes X from the destination. If both flags are set, both branches
            // run, so the player gets the destination's X and Z but keeps its own Y.
            if (maintainX)
            {
                other.gameObject.transform.localPosition = new Vector3(other.gameObject.transform.localPosition.x, other.gameObject.transform.localPosition.y, destinationCoordinates.z);
            }

            if (maintainZ)
            {
                other.gameObject.transform.localPosition = new Vector3(destinationCoordinates.x, other.gameObject.transform.localPosition.y, other.gameObject.transform.localPosition.z);
            }

            // Only when neither flag is set does Y change as well.
            if (!maintainX && !maintainZ)
            {
                other.gameObject.transform.localPosition = destinationCoordinates;
            }
        }
        

    }
}
