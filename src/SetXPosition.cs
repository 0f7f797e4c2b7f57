using UnityEngine;

public class SetXPosition : MonoBehaviour {

    public float xPosition;


    void Start()
    {


        transform.localPosition = new Vector3(xPosition, transform.localPosition.y, transform.localPosition.z);

    }
	

	// Update is called once per frame
	void Update ()
    {
        
    }
}
