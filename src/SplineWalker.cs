/*
 * Moves this object along spline every LateUpdate, covering it once per duration seconds. At the
 * end it stops, wraps or bounces according to mode, and can face along the curve.
 */
using UnityEngine;

public enum SplineWalkerMode
{
    Once,
    Loop,
    PingPong
}


public class SplineWalker : MonoBehaviour {

	public BezierSpline spline;

	public float duration;
	
	public bool lookForward;

	public SplineWalkerMode mode;

	public float progress;

	private bool goingForward = true;

	void LateUpdate () {
        if (spline == null)
        {
            // A walker with no spline destroys its own object.
            Destroy(gameObject);
            return;
        }

		if (goingForward) {
			// With duration 4, progress rises by 0.25 per second.
			progress += Time.deltaTime / duration;
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				}
				else if(mode == SplineWalkerMode.Loop){
                    // Keeps the overshoot, so 1.03 wraps to 0.03.
                    progress -= 1f;
				}
                else
                {
                    // Reflects the overshoot, so 1.03 becomes 0.97 heading back; on the way back,
                    // -0.02 becomes 0.02 heading forward.
                    progress = 2f - progress;
                    goingForward = false;
                }
			}
		}
		else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				progress = -progress;
				goingForward = true;
			}
		}


		Vector3 position = spline.GetPoint(progress);
		transform.localPosition = position;
		if (lookForward) {
			transform.LookAt(position + spline.GetDirection(progress));
		}

	}
}
