using UnityEngine;

public class Ortho_Sprite_Scaler : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        transform.localScale = new Vector3(1.0f, 1.414213f, 1.0f);
    }
}
