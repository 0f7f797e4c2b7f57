/*
 * Moves a top-down 2D character by setting its Rigidbody2D velocity from LanvaNex axis input each
 * frame, and drives the animator. ArrowDown is 0 idle, 1 walking and 7 running, and AnimNumber
 * gets a distinct value for each of the eight directions.
 */
using UnityEngine;
using ORKFramework;

public class Mover2D : MonoBehaviour
{
	private float initialMaxSpeed;

	private float maxSpeed = 1f;

	 private int xRaw;
	private int yRaw;

	private Animator anim;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
		initialMaxSpeed = maxSpeed;
	}

	// Update is called once per frame
	void Update()
	{
		xRaw = LanvaNex.GetAxisInt("HorizontalAxis");
		yRaw = LanvaNex.GetAxisInt("VerticalAxis");
		// Velocity uses the maxSpeed left from the previous frame, so a change in the Run button
		// shows one frame later.
		GetComponent<Rigidbody2D>().velocity = new Vector2(xRaw * maxSpeed, yRaw * maxSpeed);

		//animation stuff TWIN-STICK STYLE
		anim.SetFloat("ArrowDown", 0);
		
		if (xRaw != 0 || yRaw != 0)
		{
			if(LanvaNex.GetButton("Run"))
			{
				anim.SetFloat("ArrowDown", 7);
				maxSpeed = 2f;
			}

			else
			{
				anim.SetFloat("ArrowDown", 1);
				maxSpeed = initialMaxSpeed;
			}
		}

		// AnimNumber is not reset when input stops, so the idle keeps the last direction.
		if (xRaw == 0 && yRaw == -1)
		{
			anim.SetFloat("AnimNumber", 2);
		}

		if (xRaw == -1 && yRaw == -1)
		{
			anim.SetFloat("AnimNumber", 1);
		}

		if (xRaw == -1 && yRaw == 0)
		{
			anim.SetFloat("AnimNumber", 4);
		}

		if (xRaw == -1 && yRaw == 1)
		{
			anim.SetFloat("AnimNumber", 7);
		}

		if (xRaw == 0 && yRaw == 1)
		{
			anim.SetFloat("AnimNumber", 8);
		}

		if (xRaw == 1 && yRaw == 1)
		{
			anim.SetFloat("AnimNumber", 9);
		}

		if (xRaw == 1 && yRaw == 0)
		{
			anim.SetFloat("AnimNumber", 6);
		}

		if (xRaw == 1 && yRaw == -1)
		{
			anim.SetFloat("AnimNumber", 3);
		}
	}
}
