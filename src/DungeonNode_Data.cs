using UnityEngine;

public class DungeonNode_Data : MonoBehaviour
{
    /*
         NODE MODES
        0 = standard node
        1 = wallNode
        2 = floor hole
        3 = lever
        4 = ramp node
        5 = spawn node
        6 = LadderNode
        7 = FallNode
        8 = PushWall1OpenNode
        9 = PushWall1ClosedNode
        10 = PushWall2OpenNode
        11 = PushWall2ClosedNode
        12 = PushWall3OpenNode
        13 = PushWall3ClosedNode
        14 = CeilingNode
        15 = ForcefieldNode
        16 = SecretWallNode
        17 = FourthPushWallNode
        18 = FifthPushWallNode
        19 = AutoTurnToFaceTheSine
        20 = AirShipSwitch
        21 = AirShipDoor
        22 = Elevator1Switch
        23 = Elevator1Door
    */

    public int nodeMode;
    public GameObject objectToSpawn;
    public GameObject floorToSpawn;
    public float rampNodeMiddleHeight;
    public float wallHeight = 6f;
    public Vector3 teleportCoordinates;
    public bool isTeleporterNode;
    public float distanceToFall = 6f;
    public bool overrideYCoordinateCheck;


    // Start is called before the first frame update
    void Start()
    {
        GetComponent<MeshRenderer>().enabled = false;
        SpawnWalls();
    }

    void SpawnWalls()
    {

        if (nodeMode == 1) //should be wallNode
        {
            GameObject wallPrefabClone = Instantiate(objectToSpawn, transform.position + new Vector3(0, wallHeight, 0), Quaternion.Euler(new Vector3(-90, 0, 0)), this.transform);
            wallPrefabClone.transform.SetParent(null);
        }

        //spawns ceiling and floor models
        if ((nodeMode == 0 || nodeMode == 2 || nodeMode == 5) && (transform.position.y < 6f || overrideYCoordinateCheck))
        {
            GameObject floorPrefabClone = Instantiate(floorToSpawn, transform.position, Quaternion.Euler(new Vector3(90, 0, 0)), this.transform);
            floorPrefabClone.transform.SetParent(null);
        }


    }

}
