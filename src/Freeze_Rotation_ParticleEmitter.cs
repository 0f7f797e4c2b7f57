using UnityEngine;

public class Freeze_Rotation_ParticleEmitter : MonoBehaviour {


	// Update is called once per frame
	void Update () {
		transform.eulerAngles = new Vector3(0f, transform.root.eulerAngles.y, 0f);
	}
}
