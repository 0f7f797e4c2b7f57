/*
 * Every 0.5 s from start, spawns a wave of projectileQuantity projectiles, each picked at random
 * from eleven prefab slots. Each one is placed up to 4 units along world X from this object and
 * height units above it. It gets a forward impulse, is moved to the "NoShadow" layer, and is
 * destroyed after destroyTimer seconds.
 */
using UnityEngine;

public class WaveAttackScript : MonoBehaviour
{


    public GameObject Projectile1;
    public GameObject Projectile2;
    public GameObject Projectile3;
    public GameObject Projectile4;
    public GameObject Projectile5;
    public GameObject Projectile6;
    public GameObject Projectile7;
    public GameObject Projectile8;
    public GameObject Projectile9;
    public GameObject Projectile10;
    public GameObject Projectile11;

    GameObject myProjectile;

    public float height;
    public float destroyTimer = 3;
    private int randomNumber;
    Transform myTransform;


    public float forceRandomizationAmount = 5;
    /// <summary>
    /// Because this is a float, the loop runs until i reaches the next whole number at or above it,
    /// so 2.5 spawns three projectiles.
    /// </summary>
    public float projectileQuantity = 24;

    // Use this for initialization
    void Start()
    {

        myTransform = gameObject.transform;
        InvokeRepeating("SpawnProjectile", 0, .5f);


    }

    void SpawnProjectile()
    {

        for (int i = 0; i < projectileQuantity; i++)
        {


            // With int arguments, Random.Range excludes the maximum, so this gives 1 to 11 and
            // exactly one branch below matches.
            randomNumber = Random.Range(1, 12);

            if (randomNumber == 1)
            {
                myProjectile = Projectile1;

            }
            else if (randomNumber == 2)
            {
                myProjectile = Projectile2;

            }
            else if (randomNumber == 3)
            {
                myProjectile = Projectile3;

            }
            else if (randomNumber == 4)
            {
                myProjectile = Projectile4;

            }
            else if (randomNumber == 5)
            {
                myProjectile = Projectile5;

            }
            else if (randomNumber == 6)
            {
                myProjectile = Projectile6;

            }
            else if (randomNumber == 7)
            {
                myProjectile = Projectile7;

            }
            else if (randomNumber == 8)
            {
                myProjectile = Projectile8;

            }
            else if (randomNumber == 9)
            {
                myProjectile = Projectile9;

            }
            else if (randomNumber == 10)
            {
                myProjectile = Projectile10;

            }
            else if (randomNumber == 11)
            {
                myProjectile = Projectile11;

            }




            // myProjectile is a field that CreateProjectile reads, so it must be set before each
            // call.
            CreateProjectile();
        }



    }


    void CreateProjectile()
    {
        // The spread is along world X, not the object's right axis. With identity rotation, every
        // projectile faces world +Z.
        GameObject exGameObject = Instantiate(myProjectile, new Vector3(myTransform.position.x + Random.Range(-4f, 4f), myTransform.position.y + height, myTransform.position.z), Quaternion.identity);
        // This is relative to the projectile's identity rotation, so the impulse is along world Z.
        // Its strength is between 1.2 and 1 + forceRandomizationAmount, which is 1.2 to 6 with the
        // default of 5.
        exGameObject.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0, 0, 1 + (Random.Range(.2f, forceRandomizationAmount))), ForceMode.Impulse);
        exGameObject.layer = LayerMask.NameToLayer("NoShadow");
        Destroy(exGameObject, destroyTimer);

    }
}
