/*
 * Spawns copies of objectToSpawn at this object's position, raised by yOffset, on a repeating
 * timer. Y starts and stops the timer, and K and L change its interval in steps of 0.1.
 */
using UnityEngine;

public class DummyPrefabPlacer : MonoBehaviour
{ 
	private bool togglerBool = false;
	private bool inputGate = false;
	public GameObject objectToSpawn;
	private Vector3 prefabPosition;
	public float yOffset = 0f;
	public float repeatRate = 1f;

	void Update()
	{
		inputGate = true;
		if (Input.GetKeyDown(KeyCode.K))
		{
			// The interval is clamped at 0.1, so 0.15 becomes 0.1 rather than 0.05. A changed rate
			// only applies the next time Y starts the repeat, because a running InvokeRepeating
			// keeps the interval it was started with.
			repeatRate = Mathf.Max(repeatRate - .1f, .1f);
			Debug.Log(repeatRate);
		}
		if (Input.GetKeyDown(KeyCode.L))
		{
			repeatRate+= .1f;
			Debug.Log(repeatRate);
		}

		if (Input.GetKeyDown(KeyCode.Y) && togglerBool == false && inputGate == true)
		{
			togglerBool = true;
			inputGate = false;
			InvokeRepeating("PlacePrefab", 0f, repeatRate);
		}
		else if (Input.GetKeyDown(KeyCode.Y) && togglerBool == true && inputGate == true)
		{
			togglerBool = false;
			inputGate = false;
			CancelInvoke();
		}
	}
	void PlacePrefab()
	{
		prefabPosition = new Vector3(this.transform.position.x, this.transform.position.y + yOffset, this.transform.position.z);
		Instantiate(objectToSpawn, prefabPosition, transform.rotation);
	}
}
