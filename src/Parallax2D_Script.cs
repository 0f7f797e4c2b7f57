/*
 * Each frame places this layer at the target's position divided by separate x and y divisors plus
 * offsets, keeping its starting depth.
 */
using UnityEngine;

public class Parallax2D_Script : MonoBehaviour {

	public Transform targetPosition;
	public float xOffset;
	public float yOffset;
	private float initialZ;

	public float parallaxDivisor = 2f;
	public float parallaxDivisorY = 12f;

	// Use this for initialization
	void Start () {
		initialZ = gameObject.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		// With divisors 2 and 12, a target at (10, 6) puts the layer at (5 + xOffset, 0.5 +
		// yOffset).
		gameObject.transform.position = new Vector3(targetPosition.position.x / parallaxDivisor + xOffset, targetPosition.position.y / parallaxDivisorY + yOffset, initialZ);
	}
}
