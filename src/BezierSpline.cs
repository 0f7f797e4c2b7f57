/*
 * A spline of cubic Bezier segments joined end to end, each sharing its last control point with
 * the next segment's first. The points are stored in local space and returned in world space; t
 * runs from 0 to 1 over the whole spline. Loop marks a spline whose end meets its start.
 */
using UnityEngine;

public class BezierSpline : MonoBehaviour {

	public Vector3[] points;

	public bool Loop;

	int CurveCount {
		get {
			return (points.Length - 1) / 3;
		}
	}

	// Finds the segment t falls in and t's place within it; t of 1 ends on the last segment.
	int Segment (ref float t) {
		if (t >= 1f) {
			t = 1f;
			return points.Length - 4;
		}
		t = Mathf.Clamp01(t) * CurveCount;
		int i = (int)t;
		t -= i;
		return i * 3;
	}

	public Vector3 GetPoint (float t) {
		int i = Segment(ref t);
		return transform.TransformPoint(Bezier.GetPoint(
			points[i], points[i + 1], points[i + 2], points[i + 3], t));
	}

	public Vector3 GetVelocity (float t) {
		int i = Segment(ref t);
		return transform.TransformPoint(Bezier.GetFirstDerivative(
			points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
	}

	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}
}
