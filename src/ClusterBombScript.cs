/*
 * On a collision, the bomb is bumped upward. Half a second later it splits into eight ClusterPart
 * copies thrown outward in the eight compass directions on the XZ plane, and the bomb itself is
 * removed a hundredth of a second after that. The direction vectors are computed once in Start,
 * and each part is destroyed after DestroyTimer seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class ClusterBombScript : MonoBehaviour
{
    public GameObject ClusterPart;
    Transform myTransform;
    float clusterPartForce;
    public float clusterPartDiagonalForce;
    int clusterNumber;

    public int verticalForce;
    public float DestroyTimer = 2;

    Vector3 east;
    Vector3 southeast;
    Vector3 south;
    Vector3 southwest;
    Vector3 west;
    Vector3 northwest;
    Vector3 north;
    Vector3 northeast;

    void Start ()
    {
        // Straight directions get d·√2 so that their horizontal push equals that of a diagonal (d,
        // d). With clusterPartDiagonalForce 3, the straight force is about 4.24, matching √(3² +
        // 3²).
        clusterPartForce = Mathf.Sqrt(Mathf.Pow(clusterPartDiagonalForce, 2) * 2);
        myTransform = transform;
        // Every direction shares the same upward component, verticalForce.
        east = new Vector3(clusterPartForce, verticalForce, 0);
        southeast = new Vector3(clusterPartDiagonalForce, verticalForce, -1 * clusterPartDiagonalForce);
        south = new Vector3(0, verticalForce, -1 * clusterPartForce);
        southwest = new Vector3(-1 * clusterPartDiagonalForce, verticalForce, -1 * clusterPartDiagonalForce);
        west = new Vector3(-1 * clusterPartForce, verticalForce, 0);
        northwest = new Vector3(-1 * clusterPartDiagonalForce, verticalForce, clusterPartDiagonalForce);
        north = new Vector3(0, verticalForce, clusterPartForce);
        northeast = new Vector3(clusterPartDiagonalForce, verticalForce, clusterPartDiagonalForce);
    }

    /// <summary>
    /// Runs on every collision, and each call queues its own DelayCluster.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        GetComponent<Rigidbody>().AddForce(0,5,0,ForceMode.Impulse);

        Invoke("DelayCluster", 0.5f);

        // Set just past the 0.5 s delay so that DelayCluster runs before the bomb is removed.
        Destroy(gameObject, 0.51f);
    }

    void DelayCluster ()
    {
        SpawnCluster(east);
        SpawnCluster(southeast);
        SpawnCluster(south);
        SpawnCluster(southwest);
        SpawnCluster(west);
        SpawnCluster(northwest);
        SpawnCluster(north);
        SpawnCluster(northeast);
    }

    void SpawnCluster (Vector3 clusterDirection)
    {
        // Parts start at the bomb's position at split time, with no rotation.
        GameObject clusterClone = Instantiate(ClusterPart, myTransform.position, Quaternion.identity);
        clusterClone.GetComponent<Rigidbody>().AddForce(clusterDirection, ForceMode.Impulse);
        Destroy(clusterClone, DestroyTimer);
    }
}
