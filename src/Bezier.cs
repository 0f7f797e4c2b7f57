/*
 * Evaluates quadratic and cubic Bezier curves and their first derivatives as Bernstein-weighted
 * sums of the control points; BezierCurve calls the cubic pair.
 */
using UnityEngine;

public static class Bezier
{

    public static Vector3 GetPoint(
        Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // Clamping keeps the point on the segment; at t 0.5 the weights on p0, p1 and p2 are 0.25,
        // 0.5 and 0.25.
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            oneMinusT * oneMinusT * p0 +
            2f * oneMinusT * t * p1 +
            t * t * p2;
    }

    /// <summary>
    /// Tangent of the quadratic; at t 0 it equals 2(p1 - p0).
    /// </summary>
    public static Vector3 GetFirstDerivative(
        Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        return
            2f * (1f - t) * (p1 - p0) +
            2f * t * (p2 - p1);
    }

    public static Vector3 GetPoint(
        Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // At t 0.5 the weights are 0.125, 0.375, 0.375 and 0.125, which sum to one.
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            oneMinusT * oneMinusT * oneMinusT * p0 +
            3f * oneMinusT * oneMinusT * t * p1 +
            3f * oneMinusT * t * t * p2 +
            t * t * t * p3;
    }

    public static Vector3 GetFirstDerivative(
        Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // At t 0 this gives 3(p1 - p0), so the curve leaves p0 heading toward p1.
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            3f * oneMinusT * oneMinusT * (p1 - p0) +
            6f * oneMinusT * t * (p2 - p1) +
            3f * t * t * (p3 - p2);
    }
}
