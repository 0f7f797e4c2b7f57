/*
 * Drives a flung chunk. Start launches it with a random impulse, picks one of 18 clips at a slow
 * speed, raises drag at 0.4 s and 0.75 s, and can spawn a Droplet every second. On collision, it
 * freezes the animation and destroys its Rigidbody so it stays put. It can also drift along +z
 * each physics step. With destroyOnCollision set, it is removed after destroyTime, with a splash
 * spawned 0.1 s earlier.
 */
using UnityEngine;

public class GibScript : MonoBehaviour {
    Animator anim;
    Rigidbody rb;
    public GameObject Droplet;
    int randomClipNumber = 0;
    public bool moveBackBool;
    private bool beginMovingBack;
    public float moveBackSpeed = 0.01f;
    public bool destroyOnCollision;
    public float destroyTime = 4f;
    public bool splashOnDeath;
    public GameObject splashPrefab;
    Transform myTransform;

    public bool dripOn;
	
	void Start () {
        myTransform = transform;
        anim = GetComponent<Animator>();
        anim.speed = Random.Range(0.3f, 0.6f);
        rb = GetComponent<Rigidbody>();
        // Horizontal push is within plus or minus 4, and upward push is from 4 to 15.
        rb.AddForce(Random.Range(-4f, 4f), 5f + Random.Range(-1f, 10f), Random.Range(-4f, 4f), ForceMode.Impulse);

        // The int range returns 1 to 18, and each value maps to exactly one clip below.
        randomClipNumber = Random.Range(1, 19);
        if (randomClipNumber == 1) { anim.Play("GibA_Clip"); }
        if (randomClipNumber == 2) { anim.Play("GibB_Clip"); }
        if (randomClipNumber == 3) { anim.Play("GibC_Clip"); }
        if (randomClipNumber == 4) { anim.Play("GibD_Clip"); }
        if (randomClipNumber == 5) { anim.Play("GibE_Clip"); }
        if (randomClipNumber == 6) { anim.Play("GibF_Clip"); }
        if (randomClipNumber == 7) { anim.Play("GibG_Clip"); }
        if (randomClipNumber == 8) { anim.Play("GibH_Clip"); }
        if (randomClipNumber == 9) { anim.Play("GibJ_Clip"); }
        if (randomClipNumber == 10) { anim.Play("GibK_Clip"); }
        if (randomClipNumber == 11) { anim.Play("GibL_Clip"); }
        if (randomClipNumber == 12) { anim.Play("GibM_Clip"); }
        if (randomClipNumber == 13) { anim.Play("GibN_Clip"); }
        if (randomClipNumber == 14) { anim.Play("GibO_Clip"); }
        if (randomClipNumber == 15) { anim.Play("GibP_Clip"); }
        if (randomClipNumber == 16) { anim.Play("GibQ_Clip"); }
        if (randomClipNumber == 17) { anim.Play("GibR_Clip"); }
        if (randomClipNumber == 18) { anim.Play("GibS_Clip"); }

        Invoke("IncreaseDrag", 0.4f);
        Invoke("IncreaseDragMore", 0.75f);

        if (dripOn) {
            InvokeRepeating("Drip", 0.5f, 1f);
        }
    }

	void IncreaseDrag() {
        // The collision may already have destroyed the Rigidbody, and this check skips the drag
        // change in that case.
        if (rb) {
            rb.drag = 10f;
        }
    }

    void IncreaseDragMore() {
        if (rb) {
            rb.drag = 15f;
        }
    }

    void FixedUpdate() {
        if (beginMovingBack) {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + moveBackSpeed);
        }
    }

    void OnCollisionEnter(Collision other) {
        if (moveBackBool) {
            beginMovingBack = true;
        }
        GetComponent<Animator>().speed = 0f;
        Destroy(rb);

		if (destroyOnCollision) {
			if (splashOnDeath) {
                // A destroyTime of 4 spawns the splash at 3.9 s; values under 0.1 spawn it at
                // once.
                Invoke("SpawnSplash", Mathf.Max(0f, destroyTime - 0.1f));
            }
            Destroy(gameObject, destroyTime);
        }
    }

    void SpawnSplash() {
        Instantiate(splashPrefab, myTransform.position, Quaternion.identity);
    }

    void Drip() {
        Instantiate(Droplet, transform.position, Quaternion.identity);
    }

}
