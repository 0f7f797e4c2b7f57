/*
 * While X is held, fires a bullet and a 0.25 s muzzle flash from this point, turned like the
 * parent, at most once every five physics steps. Each shot resets shotTimer to 0, and FixedUpdate
 * counts it back up to nextShot.
 */
using UnityEngine;

public class Jetman_Projectile_Script : MonoBehaviour
{

	public GameObject bullet;
	public GameObject muzzleFlash;

	private Transform theParent;
	private Transform myTransform;

	private int currentCharge = 50;
	private int fullCharge;
	private bool chargeGate;
	private int shotTimer = 5;
	private int nextShot;

	void Start () {
		theParent = transform.parent;
		myTransform = transform;
		fullCharge = currentCharge;
		// nextShot keeps the starting shotTimer of 5 as the cooldown length, so the first shot can
		// fire at once.
		nextShot = shotTimer;
	}
	
	void FixedUpdate ()
	{
		if(shotTimer < nextShot){
			shotTimer++;
		}
		if(Input.GetKey(KeyCode.X) && currentCharge < fullCharge & !chargeGate){
			currentCharge++;
		}
	}

	void Update ()
	{
		if(Input.GetKey(KeyCode.X) && shotTimer == nextShot) {Fire();}
	}

	void Fire ()
	{
		shotTimer=0;
		Quaternion myRotation = theParent.rotation;
		GameObject bulletObject = Instantiate(bullet, myTransform.TransformPoint(0f,0f,0f), myRotation);
		GameObject muzzleFlashObject = Instantiate(muzzleFlash, myTransform.TransformPoint(0f,0f,0f), myRotation);
		Destroy(muzzleFlashObject, 0.25f);
		// The bullet is tinted white right after spawning.
		bulletObject.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
