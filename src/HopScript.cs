/*
 * After 0.5 s, repeatedly gives the Rigidbody an upward impulse of 8 to 11, at an interval picked
 * once between 0.6 and 1.2 s.
 */
using UnityEngine;

public class HopScript : MonoBehaviour
{
	private Rigidbody rb;
	void Start () {
		rb = GetComponent<Rigidbody>();
		InvokeRepeating("Hop", .5f, Random.Range(.6f, 1.2f));
	}

	void Hop () {
		rb.AddForce(0f, Random.Range(8, 12), 0f, ForceMode.Impulse);
	}
}
