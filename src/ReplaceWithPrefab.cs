using UnityEngine;

public class ReplaceWithPrefab : MonoBehaviour
{
	[Header("T, 0, I, U")]

	public GameObject objectToSpawn;
	public GameObject objectToSpawn2;
	public GameObject objectToSpawn3;

	// Update is called once per frame
	void Update()
	{
		// Destroy takes effect after the frame, so each key pressed in the same frame still spawns
		// its own prefab.
		if (Input.GetKeyDown(KeyCode.T))
		{
			Instantiate(objectToSpawn, this.gameObject.transform.position, this.gameObject.transform.rotation);
			Destroy(this.gameObject);
		}

		if (Input.GetKeyDown(KeyCode.O))
		{
			Instantiate(objectToSpawn2, this.gameObject.transform.position, this.gameObject.transform.rotation);
			Destroy(this.gameObject);
		}

		if (Input.GetKeyDown(KeyCode.I))
		{
			Instantiate(objectToSpawn3, this.gameObject.transform.position, this.gameObject.transform.rotation);
			Destroy(this.gameObject);
		}

		if (Input.GetKeyDown(KeyCode.U))
		{
			Destroy(this.gameObject);
		}

	}
}
