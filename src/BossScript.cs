/*
 * Runs a boss fight as a timed cycle of phases. Start makes the boss heavy, and after six seconds
 * SetReadyForBattle arms health, chasing and the health bar. From then on, each ChangeMode call
 * applies one phase, stores the next phase in movementMode and schedules itself again. Each phase
 * turns sibling components on or off and changes the Rigidbody's mass, constraints and collisions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BossScript : MonoBehaviour {

	public Slider bossHealthSlider;
	public Canvas TheCanvas;
	/// <summary>
	/// x and y bound the random teleport X; z and w bound the random teleport Z.
	/// </summary>
	public Vector4 teleportBounds; //x x y   z z w
	float teleportRandomX;
	float teleportRandomZ;
	bool readyForBattle;
	Rigidbody rb;
	SpriteFacingParametricScript SFPS;
	/// <summary>
	/// Names the phase that the next ChangeMode call applies. Starting at 2 makes the radial attack
	/// the first phase.
	/// </summary>
	int movementMode = 2;
	float initialChaseSpeed = 12f;
	float standardChangeModeRepeatRate = 2f;

	void Start () {
		rb = GetComponent<Rigidbody>();
		rb.mass = 10000f;
		SFPS = GetComponent<SpriteFacingParametricScript>();
		// Both calls fire at six seconds. While readyForBattle is false, ChangeMode does nothing
		// and schedules nothing, so the cycle relies on SetReadyForBattle having run.
		Invoke ("SetReadyForBattle", 6f);
		Invoke ("ChangeMode", 6f);
	}

	void Update () {
		bossHealthSlider.value = GetComponent<EnemyHealthScript>().health;
	}

	void SetReadyForBattle () 
	{
		Debug.Log ("ready");
		rb.mass = 1f;
		GetComponent<EnemyHealthScript>().enabled = true;
		GetComponent<EnemyHealthScript>().invulnerable = false;
		GetComponent<Boss_Chase>().enabled = true;
		GetComponent<Boss_Chase>().initialSpeed = initialChaseSpeed;
		bossHealthSlider.gameObject.SetActive (true);
		// Read once here, so the bar starts full and drains as Update copies health into its
		// value.
		bossHealthSlider.maxValue = GetComponent<EnemyHealthScript>().health;
		readyForBattle = true;
	}

	void ChangeMode() 
	{
		if (readyForBattle) 
		{
			if (movementMode == 1) //flee player
			{
				SFPS.mode = 1f;
				GetComponentInChildren<Animator>().SetFloat("Mode", 1f);
				movementMode = 2;
				rb.mass = 5000f;
				GetComponent<SpawnPrefabWithinBox>().enabled = true;
				GetComponent<Boss_Chase>().flee = true;
				// With initialChaseSpeed 12, fleeing uses 12 × 4 = 48 and the chase phase uses 12
				// × 2 = 24.
				GetComponent<Boss_Chase>().speed = initialChaseSpeed*4f;
				Invoke ("ChangeMode", standardChangeModeRepeatRate);
			}
			else if (movementMode == 2) //radial projectiles
			{
				rb.mass = 1f;
				GetComponent<SpawnPrefabWithinBox>().enabled = false;
				movementMode = 3;
				SFPS.mode = 6f;
				SFPS.resetBool = true;
				// The boss is pinned and passes through colliders while the projectiles fire. The
				// chase phase lifts the position freeze and turns collisions back on.
				rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationY;
				rb.detectCollisions = false;
				Invoke ("RadialProjectilesStarter", 1f);
				GetComponent<Boss_Chase>().enabled = false;
				rb.AddForce(0f, 0f, 0f, ForceMode.VelocityChange);
				Invoke ("ChangeMode", standardChangeModeRepeatRate);
			}
            else if (movementMode == 3) //teleport away, summon mini flames
            {
                movementMode = 4;
                GetComponent<SummonerScript>().enabled = true;
                SFPS.mode = 5f;
                SFPS.resetBool = true;
				teleportRandomX = Random.Range (teleportBounds.x, teleportBounds.y);
				teleportRandomZ = Random.Range (teleportBounds.z, teleportBounds.w);
				transform.position = new Vector3(teleportRandomX, rb.position.y, teleportRandomZ);
                Invoke("ChangeMode", 1f);
            }
            else if (movementMode == 4) //chase player
            {
                movementMode = 5;
                SFPS.mode = 0f;
                SFPS.resetBool = true;
                rb.detectCollisions = true;
                rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                GetComponent<Boss_Chase>().enabled = true;
                GetComponent<Boss_Chase>().flee = false;
                GetComponent<SummonerScript>().CancelInvoke();
                GetComponent<SummonerScript>().enabled = false;
                GetComponent<Boss_Chase>().speed = initialChaseSpeed*2f;
                GetComponent<SpawnPrefabWithinBox>().enabled = true;
                Invoke("ChangeMode", standardChangeModeRepeatRate);
            }
            else if (movementMode == 5) //randomize
            {
                // Integer Random.Range excludes its upper bound, so this yields 1 or 2: flee or
                // radial attack comes next.
                movementMode = Random.Range (1, 3);
                Invoke ("ChangeMode", standardChangeModeRepeatRate);
            }
		}

	}

	void RadialProjectilesStarter ()
	{
		StartCoroutine("EnableRadialProjectile", 0);
	}

	IEnumerator EnableRadialProjectile (int loopInt)
	{
		loopInt = 0;
		// loopInt is reset to 0, so the argument is ignored. Passes run for 0 through 10, giving
		// eleven enables 0.05 s apart, about 0.55 s in all.
		while (loopInt <= 10)
		{
			GetComponent<LD40_2D_RadialProjectilesScript>().enabled = true;
			yield return new WaitForSeconds (.05f);
			loopInt++;
		}
	}
}
