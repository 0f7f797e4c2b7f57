/*
 * Releases a ring of eight gas objects around the body whenever the EnemyJumpScript on the same
 * GameObject reports bottomHit. Each gas copy spawns gasHeight above the body in its local space.
 * It gets a single impulse outward along the horizontal XZ plane and is scheduled for destruction
 * after gasLifetime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class CloakedWitchBodyScript : MonoBehaviour
{
    public GameObject Gas;
    public float gasLifetime;
    public float gasHeight;
    public float gasForce;
    Transform myTransform;



    void Start()
    {
        // Cached for the repeated TransformPoint calls in MakeGas.
        myTransform = transform;
    }

    void Update()
    {
        // Checked on every frame, so a full burst of eight spawns on each frame that bottomHit
        // stays true.
        if (GetComponent<EnemyJumpScript>().bottomHit)
        {
            MakeGas();
        }
    }

    /// <summary>
    /// The impulses point along ±z, ±x and the four diagonals. Diagonals combine two axes of
    /// gasForce, so their push is about 1.41 times larger; gasForce 2 gives 2 straight and about
    /// 2.83 diagonal.
    /// </summary>
    void MakeGas()
    {
        // TransformPoint maps the local offset through the body's position, rotation and scale, so
        // a tilted or scaled body moves the spawn point with it.
        GameObject clone = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone.GetComponent<Rigidbody>().AddForce(0, 0, -1 * gasForce, ForceMode.Impulse);
        // The delayed Destroy schedules removal gasLifetime seconds after spawning.
        Destroy(clone, gasLifetime);

        GameObject clone1 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone1.GetComponent<Rigidbody>().AddForce(-1 * gasForce, 0, -1 * gasForce, ForceMode.Impulse);
        Destroy(clone1, gasLifetime);

        GameObject clone2 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone2.GetComponent<Rigidbody>().AddForce(-1 * gasForce, 0, 0, ForceMode.Impulse);
        Destroy(clone2, gasLifetime);

        GameObject clone3 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone3.GetComponent<Rigidbody>().AddForce(-1 * gasForce, 0, gasForce, ForceMode.Impulse);
        Destroy(clone3, gasLifetime);

        GameObject clone4 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone4.GetComponent<Rigidbody>().AddForce(0, 0, gasForce, ForceMode.Impulse);
        Destroy(clone4, gasLifetime);

        GameObject clone5 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone5.GetComponent<Rigidbody>().AddForce(gasForce, 0, gasForce, ForceMode.Impulse);
        Destroy(clone5, gasLifetime);

        GameObject clone6 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone6.GetComponent<Rigidbody>().AddForce(gasForce, 0, 0, ForceMode.Impulse);
        Destroy(clone6, gasLifetime);

        GameObject clone7 = Instantiate(Gas, myTransform.TransformPoint(0, gasHeight, 0), Quaternion.identity);
        clone7.GetComponent<Rigidbody>().AddForce(gasForce, 0, -1 * gasForce, ForceMode.Impulse);
        Destroy(clone7, gasLifetime);
    }
}
