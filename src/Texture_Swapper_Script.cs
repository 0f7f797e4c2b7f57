/*
 * Swaps this object's material at random intervals of 0.5 to 8 seconds, each time choosing one of
 * six assigned materials with equal chance.
 */
using UnityEngine;

public class Texture_Swapper_Script : MonoBehaviour {


    private float nextChange;
    private float changeRate = 2f;

    public Material mat_1;
    public Material mat_2;
    public Material mat_3;
    public Material mat_4;
    public Material mat_5;
    public Material mat_6;

    private int randomInt;

    private Renderer rend;

    // Use this for initialization
    void Start () {

        rend = GetComponent<Renderer>();
	
	}
	
	// Update is called once per frame
	void Update () {

        // nextChange starts at 0, so the first swap happens on the first frame once time passes
        // zero.
        if (Time.time > nextChange)
        {

            changeRate = Random.Range(.5f, 8);

            nextChange = Time.time + changeRate;


            // The integer form of Random.Range excludes its upper bound, so the result is 1 to 6
            // and every branch below can be reached. The pick can repeat the current material.
            randomInt = Random.Range(1, 7);

            if (randomInt == 1)
            {
                rend.material = mat_1;
            }
            else if (randomInt == 2)
            {
                rend.material = mat_2;
            }
            else if (randomInt == 3)
            {
                rend.material = mat_3;
            }
            else if (randomInt == 4)
            {
                rend.material = mat_4;
            }
            else if (randomInt == 5)
            {
                rend.material = mat_5;
            }
            else if (randomInt == 6)
            {
                rend.material = mat_6;
            }
        }
	
	}
}
