/*
 * While enabled, instantiates Droplet every spawnRate seconds at this object's position plus a
 * random offset chosen by randomOffSetType, optionally destroying each after dropletLifetime
 * seconds. With randomizeDroplet set, a second repeating call swaps Droplet for one of three
 * prefabs, so each spawn uses whichever prefab was picked last. Both repeats start on enable and
 * are cancelled on disable.
 */
using UnityEngine;

public class BleedScript : MonoBehaviour {

    public GameObject Droplet0;
    public GameObject Droplet1;
    public GameObject Droplet2;

    private Transform myTransform;
    public GameObject Droplet;

    public float spawnRate = 1.0f;
    public bool randomizeDroplet;
    public bool destroyDropletsBool;

    public float dropletLifetime = 3.0f;
    /// <summary>
    /// Selects one of the offset ranges 1 to 14 in SpawnDroplet; any other value leaves the
    /// previous offsets in place, which start at zero.
    /// </summary>
    public int randomOffSetType = 1;

    /// <summary>
    /// Kept between calls: types that set no z keep the last zRandom, so z stays zero unless type
    /// 9, 11 or 12 has run.
    /// </summary>
    private float xRandom;
    private float yRandom;
    private float zRandom;

    private Vector3 dropletPosition;

    private int randomNumber;

    void OnEnable () {

        myTransform = transform;
        InvokeRepeating("SpawnDroplet", 0, spawnRate);

        if(randomizeDroplet == true)
        {

            // Both repeats share spawnRate, so the prefab can change between any two spawns.
            InvokeRepeating("ChangeDropletType", 0, spawnRate);

        }
	}

    void SpawnDroplet()
    {

        // Some ranges are lopsided: type 1 gives x in -0.5 to 0.3 and y in -0.2 to 0.7, so an
        // object at (2, 0, 0) with draws 0.1 and 0.5 spawns a droplet at (2.1, 0.5, zRandom).
        if (randomOffSetType == 1)
        {

            xRandom = UnityEngine.Random.Range(-0.5f, 0.3f);
            yRandom = UnityEngine.Random.Range(-0.2f, 0.7f);

        }
        else if (randomOffSetType == 2)
        {

            xRandom = UnityEngine.Random.Range(-0.1f, 0.1f);
            yRandom = UnityEngine.Random.Range(-1f, 0.5f);

        }
        else if (randomOffSetType == 3)
        {

            xRandom = UnityEngine.Random.Range(-3f, 3f);
            yRandom = UnityEngine.Random.Range(0.5f, 1f);

        }
        else if (randomOffSetType == 4)
        {

            xRandom = UnityEngine.Random.Range(-1f, 1f);
            yRandom = UnityEngine.Random.Range(-2f, 2f);

        }
        else if (randomOffSetType == 5)
        {

            xRandom = UnityEngine.Random.Range(-1f, 1f);
            yRandom = UnityEngine.Random.Range(-1f, 1f);

        }
        else if (randomOffSetType == 6)
        {

            xRandom = UnityEngine.Random.Range(-0.6f, 0.6f);
            yRandom = UnityEngine.Random.Range(-0.6f, 0.6f);

        }
        else if (randomOffSetType == 7)
        {

            xRandom = UnityEngine.Random.Range(-0.5f, 0.5f);
            yRandom = UnityEngine.Random.Range(-3f, 4f);

        } 
        else if (randomOffSetType == 8)
        {

            xRandom = UnityEngine.Random.Range(-0.65f, 0.65f);
            yRandom = UnityEngine.Random.Range(-1.25f, 1.25f);
        } 
        else if (randomOffSetType == 9)
        {

            xRandom = UnityEngine.Random.Range(-0.5f, 0.5f);
            yRandom = UnityEngine.Random.Range(-0.8f, 1.2f);
            zRandom = UnityEngine.Random.Range(-0.1f, 0.1f);

        }
        else if (randomOffSetType == 10)
        {

            xRandom = UnityEngine.Random.Range(-0.05f, 0.03f);
            yRandom = UnityEngine.Random.Range(-0.02f, 0.07f);

        }
        else if (randomOffSetType == 11)
        {

            // Types 11 and 12 scatter on the horizontal XZ plane with y fixed at 0, over a 16 by
            // 10 unit area for type 11.
            xRandom = UnityEngine.Random.Range(-8f, 8f);
            zRandom = UnityEngine.Random.Range(-5f, 5f);
            yRandom = 0f;

        }
        else if (randomOffSetType == 12)
        {

            xRandom = UnityEngine.Random.Range(-1.8f, 1.8f);
            zRandom = UnityEngine.Random.Range(-1f, 1f);
            yRandom = 0;

        }
        else if (randomOffSetType == 13)
        {
            xRandom = UnityEngine.Random.Range(-0.3f, 0.3f);
            yRandom = UnityEngine.Random.Range(0f, 1.3f);
        }
        else if (randomOffSetType == 14)
        {
            xRandom = UnityEngine.Random.Range(-0.65f, 0.65f);
            yRandom = 0;
        }

        // The offset is added in world space, so it does not turn with the object, though the
        // droplet copies its rotation.
        dropletPosition = new Vector3(xRandom, yRandom, zRandom);

        var droplet = Instantiate(Droplet, myTransform.position + dropletPosition, myTransform.rotation);

        if(destroyDropletsBool == true)
        {

            Destroy(droplet, dropletLifetime);

        }

    }

    void ChangeDropletType()
    {
        
        // Integer Range excludes 3, so each of the three prefabs has a one-in-three chance.
        randomNumber = UnityEngine.Random.Range(0, 3);

        if(randomNumber == 0)
        {

            Droplet = Droplet0;
           

        }

        if(randomNumber == 1)
        {

            Droplet = Droplet1;

        }

        if(randomNumber ==2)
        {

            Droplet = Droplet2;

        }
        

    }

    void OnDisable()
    {


        CancelInvoke();

    }
}
