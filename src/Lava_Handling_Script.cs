/*
 * Starts the fire particles on touching a Lava-tagged collider. After leaving, they are stopped
 * one second later unless a new Lava contact has set onFire again.
 */
using UnityEngine;

public class Lava_Handling_Script : MonoBehaviour
{

	public GameObject fire;
	private ParticleSystem fireSystem;
	private bool onFire;
	private int onFireTime;
	private bool timeLimitReached;
	private GameObject teleporter;

	void Start () {
		fireSystem = fire.GetComponent<ParticleSystem>();
	}

	void OnCollisionEnter (Collision col)
	{
		if(col.gameObject.tag == "Lava"){
			onFire = true;
			fireSystem.Play();
		}
	}

	void OnCollisionExit (Collision col)
	{
		if(col.gameObject.tag == "Lava"){
			onFire = false;
			Invoke("ExtinguishFlames", 1f);
		}
	}

	void ExtinguishFlames ()
	{
		if(!onFire) fireSystem.Stop();
	}


}
