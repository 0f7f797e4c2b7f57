using UnityEngine;

public class FrameRateLimiter : MonoBehaviour {
	public int targetFPS = 60;

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = targetFPS;
    }

}
