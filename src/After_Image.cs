/*
 * While enabled, spawns a copy of this object's current sprite, colour, position and rotation
 * every spawnRate seconds, adds sorting and fade components to it, and destroys it after
 * destroyTime seconds; disabling cancels the repeat.
 */
using UnityEngine;

public class After_Image : MonoBehaviour {

    public float spawnRate = 0.1f;
    public float destroyTime = 0.1f;
    public bool localScaleOff;

    public float setScale;
    public bool useSetScale;

	// Use this for initialization
	void OnEnable () {
        // spawnRate is read only here, so changing it takes effect on the next enable.
        InvokeRepeating("SpawnTrail", 0, spawnRate);
	}
	
	void OnDisable () {
        CancelInvoke();
	}

    void SpawnTrail() {
        var trail = new GameObject();
        var trailSpriteRenderer = trail.AddComponent<SpriteRenderer>();
        trailSpriteRenderer.sprite = GetComponent<SpriteRenderer>().sprite;
        trail.transform.position = transform.position;

        if(localScaleOff == false)
        {

            trail.transform.localScale = gameObject.transform.localScale;

        }

        // Checked after the copied scale, so a uniform setScale wins when both flags allow
        // scaling.
        if (useSetScale == true)
        {

            trail.transform.localScale = new Vector3(setScale, setScale, setScale);
        }

        trail.transform.rotation = gameObject.transform.rotation;
        trail.AddComponent<Layer_Order>();

        

        trailSpriteRenderer.color = GetComponent<SpriteRenderer>().color;
        trail.AddComponent<Afterimage_Lerp>();
        Destroy(trail, destroyTime);

    }

}
