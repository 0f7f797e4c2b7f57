/*
 * Moves the object back and forth along world X while enabled and restores its starting position
 * on disable.
 */
using UnityEngine;

public class VibratorX : MonoBehaviour
{
	Vector3 myPosition;
	Vector3 initialPosition;

	float timer = 0.5f;
	int facing = 1;

	public float speed = 0.25f;
	public float moveAmountX = 0.2f;

    void OnEnable()
	{
		myPosition = transform.position;
		initialPosition = transform.position;
		// Back at its start, the next step is the push, whatever was left when it was disabled.
		facing = 1;
	}

	void FixedUpdate()
	{
		// With the timer starting at 0.5 and a speed of 0.25, the push lands on the second step
		// and the pull eight steps later, so the object toggles between its start and start plus
		// moveAmountX.
		if(timer >= 1f)
		{
			facing = -1;
			myPosition = new Vector3(myPosition.x + moveAmountX, myPosition.y, myPosition.z);
		}
		if(timer <= -1f) 
		{
			facing = 1;
			myPosition = new Vector3(myPosition.x - moveAmountX, myPosition.y, myPosition.z);
		}
		transform.position = myPosition;
		timer += (facing * speed);
	}

	void OnDisable()
	{
		transform.position = initialPosition;
	}

}
