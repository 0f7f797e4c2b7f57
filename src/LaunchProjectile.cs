/*
 * Fires projectiles in the player's last eight-way facing while Slap is held. Update tracks the
 * facing from LanvaNex axes and limits the rate; SpawnProjectile places and launches each shot.
 */
using UnityEngine;

public class LaunchProjectile : MonoBehaviour {

public GameObject Projectile1;
private float nextFire;
private float fireRate = 0.1f;
public float destroyTimer = 2.0f;
private Transform myTransform;

public float propulsionForce;
public float verticalForce;
private int xFacing;
private int zFacing;

private float velocityRandomness;
private LanvaNex myLanvaNex;

private int hRaw;
private int vRaw;

	// Update is called once per frame
	void Update () {

	// The int cast truncates toward zero, so any fractional axis value counts as 0.
	hRaw = (int)LanvaNex.GetAxis("HorizontalAxis");
	vRaw = (int)LanvaNex.GetAxis("VerticalAxis");

	if(LanvaNex.GetButton("Up") || LanvaNex.GetButton("Down") || LanvaNex.GetButton("Left") || LanvaNex.GetButton("Right")){
		// The facing changes only while a direction button is held and an axis is nonzero, so
		// releasing the buttons keeps the last facing.
		if(hRaw != 0 || vRaw != 0){
			xFacing = hRaw;
			zFacing = vRaw;
		}
	}

	if(LanvaNex.GetButton("Slap")){
		if (Time.time > nextFire) {
		SpawnProjectile();
		// Holding Slap fires at most once per fireRate (0.1 s).
		nextFire = Time.time + fireRate;
		}
	}

	}

	void Awake () {
	myTransform = this.transform;
	}

	void Start () {
	if(GameObject.FindGameObjectWithTag("LanvaNexGO_Tag") != null) {
	myLanvaNex = GameObject.FindGameObjectWithTag("LanvaNexGO_Tag").GetComponent<LanvaNex>(); 
	}
	
	}

	void SpawnProjectile(){
		velocityRandomness = 0.0f;
		// Diagonals spawn 0.5 out on each axis and straight shots 0.8 out. For example, facing (1,
		// -1) spawns at local (0.5, 0.4, -0.5) with impulse (P, V, -P), where P is propulsionForce
		// and V is verticalForce. Before any facing is set, the shot spawns at the player with
		// only upward force.
		if((xFacing == -1 && zFacing == -1) || (xFacing == -1 && zFacing == 1) || (xFacing == 1 && zFacing == 1) || (xFacing == 1 && zFacing == -1)){
     GameObject Projectile = Instantiate(Projectile1, myTransform.TransformPoint(xFacing * 0.5f, 0.4f, zFacing * 0.5f), myTransform.rotation);
     Projectile.GetComponent<Rigidbody>().AddForce((xFacing + velocityRandomness) * propulsionForce, verticalForce, zFacing * propulsionForce, ForceMode.Impulse);
      Destroy(Projectile, destroyTimer);
		} else {
     GameObject Projectile = Instantiate(Projectile1,myTransform.TransformPoint(xFacing * 0.8f, 0.4f, zFacing * 0.8f), myTransform.rotation);
     Projectile.GetComponent<Rigidbody>().AddForce(xFacing * propulsionForce, verticalForce, zFacing * propulsionForce, ForceMode.Impulse);
      Destroy(Projectile, destroyTimer);
		}


	}
}
