/*
 * Plays one clip and, on a random interval, sets the Rigidbody moving along a random world axis at
 * a random slow speed.
 */
using UnityEngine;

//Bugs that wander in a random axis direction without changing their animation.

public class Bug_Script_NonDirectional : MonoBehaviour 
{
	public string northClip;
	Animator anim;
	int directionNumber = 1;
	float speedNumber = 1f;
	float repeatRate = 1f;

	void Awake () 
	{
		anim = GetComponent<Animator>();
		// speedNumber divides, so speeds run from 1/6 to 1/3 units per second. repeatRate caps the
		// interval chosen in Start.
		speedNumber = Random.Range (3f, 6f);
		repeatRate = Random.Range (2f, 5f);
	}

	void setMovement () 
	{
		// Integer range 1 to 4 inclusive, one value per direction: +Z, +X, −Z, −X.
		directionNumber = Random.Range (1, 5);

		if (directionNumber == 1) 
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1f / speedNumber);
		}
		if (directionNumber == 2) 
		{
			GetComponent<Rigidbody>().velocity = new Vector3(1f / speedNumber, 0, 0);
		}
		if (directionNumber == 3) 
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -1f / speedNumber);
		}
		if (directionNumber == 4) 
		{
			GetComponent<Rigidbody>().velocity = new Vector3(-1f / speedNumber, 0, 0);
		}
	}

	void Start () 
	{
		anim.Play (northClip);
		InvokeRepeating ("setMovement", 0f, Random.Range (1f, repeatRate));
	}
}
