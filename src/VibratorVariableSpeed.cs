/*
 * Jolts the object back and forth in world space each time a timer swings past ±timerMax,
 * optionally with a random amplitude and speed, and optionally drags a camera it finds along with
 * it. OnEnable captures the rest position and finds the camera. FixedUpdate drives the swing.
 * OnDisable restores the object and the camera's x position. When a DrillScript is on the same
 * object, it is paused for vibeDuration seconds, and then this component disables itself, which
 * turns the drill back on.
 */
using UnityEngine;

public class VibratorVariableSpeed : MonoBehaviour
{
	Vector3 myPosition;
	Vector3 initialPosition;

	public float timer;
	int facing = 1;
	public float timerMax = 1f;

	public float speed = 0.5f;
	float moveAmountX;
	float moveAmountY;
	public float maxMoveAmountX = 0.1f;
	public float maxMoveAmountY;
	public float vibeDuration = 0.4f;
	float randomSpeed;
	public bool randomSpeedBool = true;

	GameObject myCam;
	int randomCheck;
	public bool randomizeVibrationAmount = true;

	public bool shakeCam;
	public bool moveYBool;

    void OnEnable()
	{
		// The timer drops by timerMax on every enable, so the swing starts below the band: a timer
		// of 0 with timerMax 1 gives -1.
		timer -= timerMax;
		if(shakeCam && GameObject.Find("FollowingCamera"))
		{
			myCam = GameObject.Find("FollowingCamera");
		}
		else if(shakeCam && GameObject.Find("Battle Camera"))
		{
			myCam = GameObject.Find("Battle Camera");
		}
		myPosition = transform.position;
		initialPosition = transform.position;
		if(GetComponent<DrillScript>())
		{
			GetComponent<DrillScript>().enabled = false;
			Invoke("DisableThis", vibeDuration);
		}
		if(!randomizeVibrationAmount)
		{
			moveAmountX = maxMoveAmountX;
			moveAmountY = maxMoveAmountY;
		}
	}

	void DisableThis()
	{
		this.enabled = false;
	}

	void FixedUpdate()
	{
		if(timer > timerMax)
		{
			facing = -1;
			myPosition = new Vector3(myPosition.x + moveAmountX, myPosition.y + moveAmountY, myPosition.z);
			randomCheck = Random.Range(0,5);
			// Rerolls happen only at the upper turn, with a one-in-five chance. With randomizing
			// on, the move amounts stay zero until the first reroll.
			if(randomizeVibrationAmount && randomCheck == 2)
			{
				SetRandom();
				
			}
		}
		else if(timer < -timerMax)
		{
			facing = 1;
			myPosition = new Vector3(myPosition.x - moveAmountX, myPosition.y - moveAmountY, myPosition.z);
		}
		else
		{
			myPosition = initialPosition;
		}
		transform.position = myPosition;
		if(myCam)
		{
			// This offset adds up over every step and is set back to zero in OnDisable.
			myCam.transform.localPosition = new Vector3(myCam.transform.localPosition.x + moveAmountX * facing / 2f, myCam.transform.localPosition.y, myCam.transform.localPosition.z);
		}
		timer += (facing * (speed + randomSpeed));
	}

	void OnDisable()
	{
		transform.position = initialPosition;
		if(myCam)
		{
			myCam.transform.localPosition = new Vector3(0, myCam.transform.localPosition.y, myCam.transform.localPosition.z);
		}
		if(GetComponent<DrillScript>())
		{
			GetComponent<DrillScript>().enabled = true;
		}
	}

	void SetRandom()
	{
		if(randomSpeedBool)
		{
			randomSpeed = Random.Range(0, 0.8f);
		}
		moveAmountX = Random.Range(-maxMoveAmountX, maxMoveAmountX);
		if(moveYBool)
		{
			moveAmountY = Random.Range(-maxMoveAmountY, maxMoveAmountY);
		}
	}
}
