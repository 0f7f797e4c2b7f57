/*
 * Bobs the object vertically around its starting local position, moving moveAmount by speed each
 * LateUpdate and reversing at plus or minus amplitude. Randomize adds a starting offset of up to
 * randomizeAmount and raises amplitude to between one and four times its set value. With a random
 * initial direction, there is an even chance the object starts moving upward.
 */
using UnityEngine;

public class Freeze_Then_Move_Child_Position_ : MonoBehaviour
{
    Vector3 initialPosition;
    public float amplitude;
    public float speed;
	float moveAmount = 0f;
	bool moveDirection = false;
	public bool randomize;
	public float randomizeAmount;
	public bool randomizeInitialDirection;
	int randomBinary;

	void Awake() {
		initialPosition = transform.localPosition;
		if (randomize) {
		moveAmount += Random.Range(0f, randomizeAmount);
		amplitude += Random.Range(0f, amplitude * 3f);
			if(randomizeInitialDirection) {
				randomBinary = Random.Range(0, 2);
				if(randomBinary == 0) {
					moveDirection = true;
				}
			}
		}
	}

	void LateUpdate() {
		// The position is written before stepping, and the step is not clamped: with amplitude 1
		// and speed 0.3, moveAmount peaks at 1.2 before turning.
		transform.localPosition = new Vector3(initialPosition.x, initialPosition.y + moveAmount, initialPosition.z);
		if (moveDirection) {
			moveAmount += speed;
			if (moveAmount >= amplitude) {
				moveDirection = false;
			}
		}
		else {
			moveAmount -= speed;
			if (moveAmount <= -amplitude) {
				moveDirection = true;
			}
		}
	}

}
