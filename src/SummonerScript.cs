/*
 * Each time this component is enabled, it runs a coroutine that launches eight seeds one after
 * another. Each seed spawns height units above this object in local space and gets a single
 * impulse, after which physics moves it. The loop takes nine steps 0.1 s apart, and step 0 spawns
 * nothing, so the volley lasts about 0.9 s. Each seed is scheduled for destruction 4 seconds after
 * it spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SummonerScript : MonoBehaviour {

    public GameObject Seed;
    public GameObject Pickup;

    private Transform myTransform;
    private IEnumerator coroutine;
    private float height = 1f;

    void OnEnable()
    {

        myTransform = transform;
        coroutine = SeedLoop();
        StartCoroutine(coroutine);

    }


    void CreateSeed(Vector3 seedVelocity)
    {

        // The offset is in local space, so with height 1 and the object scaled by 2, the seed
        // appears 2 units along the object's up axis.
        GameObject exGameObject = Instantiate(Seed, myTransform.TransformPoint(0, height, 0), myTransform.rotation);
        // The impulse is in world space, and the Seed prefab needs a Rigidbody.
        exGameObject.GetComponent<Rigidbody>().AddForce(seedVelocity, ForceMode.Impulse);
        Destroy(exGameObject, 4);

    }




    IEnumerator SeedLoop()
    {

        // Steps 1–4 push the seed toward +X, +Z, −X and −Z with horizontal magnitude 2. Steps 5–8
        // repeat the same directions with magnitude 1. Every impulse also has an upward component
        // of 5.
        for (int i = 0; i < 9; i++)
        {


            if (i == 1)
            {

                CreateSeed(new Vector3(2, 5, 0));


            }

            if (i == 2)
            {

                CreateSeed(new Vector3(0, 5, 2));


            }

            if (i == 3)
            {

                CreateSeed(new Vector3(-2, 5, 0));


            }

            if (i == 4)
            {

                CreateSeed(new Vector3(0, 5, -2));


            }

            if (i == 5)
            {

                CreateSeed(new Vector3(1, 5, 0));


            }

            if (i == 6)
            {

                CreateSeed(new Vector3(0, 5, 1));


            }



            if (i == 7)
            {

                CreateSeed(new Vector3(-1, 5, 0));


            }


            if (i == 8)
            {

                CreateSeed(new Vector3(0, 5, -1));


            }



            yield return new WaitForSeconds(.1f);
        }
    }


}
