/*
 * Turns the shot −90° about z when enabled, then moves it 0.15 units along its right axis each
 * physics step until it touches LevelGeometry.
 */
using UnityEngine;

public class Jetman_Projectile_Movement_Script : MonoBehaviour
{
	void OnEnable () {
		transform.eulerAngles-=new Vector3(0f,0f,90f);
	}


	void FixedUpdate ()
	{
		transform.localPosition += transform.right * .15f;
	}


	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.CompareTag("LevelGeometry")){
			Destroy(gameObject);
		}
	}

}
