/*
 * Adds 0.01 to timer each frame. When timer reaches lifetime (2.0 takes 200 frames), it disables
 * any collider and then this script.
 */
using UnityEngine;

public class RemoveColliderAfterTime : MonoBehaviour
{
	private float timer = 0.0f;
	public float lifetime = 2.0f;

	void Update()
	{
		timer += 0.01f;
		if (timer >= lifetime)
		{
			if (GetComponent<Collider>())
			{
				GetComponent<Collider>().enabled = false;
			}
			this.enabled = false;
		}
	}
}
