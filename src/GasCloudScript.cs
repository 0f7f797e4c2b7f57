/*
 * Randomizes animation speed between 0.5 and 2, and can give the object an upward velocity change
 * of 1 in local space. Each physics step then blends colour toward TargetColor and scale toward
 * 0.5 on every axis. Progress grows by 0.01 per step and Lerp clamps it, so the change finishes
 * after 100 steps and then holds.
 */
using UnityEngine;

public class GasCloudScript : MonoBehaviour {
	Color InitialColor;
	public Color TargetColor;
	float lerpProgress;
	Vector3 initialSize;
	Vector3 targetSize;
	public bool moveUp;
	Renderer rend;

	void Start () {
		GetComponent<Animator>().speed = Random.Range(0.5f, 2f);
		rend = GetComponent<Renderer>();
		InitialColor = rend.material.color;
		initialSize = transform.localScale;
		targetSize = new Vector3(0.5f, 0.5f, 0.5f);
		if (moveUp) {
			GetComponent<Rigidbody>().AddRelativeForce(0f, 1f, 0f, ForceMode.VelocityChange);
        }
    }
	
	void FixedUpdate () {
		lerpProgress += 0.01f;
		rend.material.color = Color.Lerp(InitialColor, TargetColor, lerpProgress);
		transform.localScale = Vector3.Lerp(initialSize, targetSize, lerpProgress);
	}
}
