using UnityEngine;

public class FrameRateLimiter : MonoBehaviour {
	public int targetFPS;

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 60;
    }

}
