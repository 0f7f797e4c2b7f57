/*
 * Runs the same toggling motion along world Y and restores the starting position on disable.
 */
using UnityEngine;

public class VibratorY : MonoBehaviour
{
	Vector3 myPosition;
	Vector3 initialPosition;

	public float timer = 0.5f;
	int facing = 1;

	public float speed = 0.4f;
	public float moveAmountY = 0.2f;

    void OnEnable()
	{
		myPosition = transform.position;
		initialPosition = transform.position;
		// Back at its start, the next step is the push, whatever was left when it was disabled.
		facing = 1;
	}

	void FixedUpdate()
	{
		// With the defaults (timer 0.5, speed 0.4), the timer reaches 1.3 before the first push
		// and then falls to -1.1 before the pull, so the object alternates between start plus
		// moveAmountY and its start.
		if(timer >= 1f)
		{
			facing = -1;
			myPosition = new Vector3(myPosition.x, myPosition.y + moveAmountY, myPosition.z);
		}
		if(timer <= -1f)
		{
			facing = 1;
			myPosition = new Vector3(myPosition.x, myPosition.y - moveAmountY, myPosition.z);
		}
		transform.position = myPosition;
		timer += (facing * speed);
	}

	void OnDisable()
	{
		transform.position = initialPosition;
	}
}
