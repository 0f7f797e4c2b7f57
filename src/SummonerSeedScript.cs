/*
 * When a seed touches an object tagged "LevelGeometry", it spawns SpawnedObject 6.5 local units
 * above itself and then destroys itself. The spawn is skipped once the PokedManHealthScript count
 * reaches 33. Touching an object tagged "Enemy" only destroys the seed.
 */
using UnityEngine;

public class SummonerSeedScript : MonoBehaviour
{
    public GameObject SpawnedObject;

    Transform myTransform;

    // Use this for initialization
    void Start()
    {


        myTransform = transform;

    }




    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.CompareTag("LevelGeometry"))
        {

            // PokedManQuantity is read as a static count, so the cap applies to all seeds
            // together.
            if (PokedManHealthScript.PokedManQuantity < 33)
            {
                Instantiate(SpawnedObject, myTransform.TransformPoint(0, 6.5f, 0), myTransform.rotation);
            }
            Destroy(gameObject);




        }
        else if (col.gameObject.CompareTag("Enemy"))
        {

            Destroy(gameObject);



        }


    }




}
