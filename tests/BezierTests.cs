/*
 * Checks the static Bezier helpers against the quadratic and cubic Bernstein formulas, and checks
 * how the BezierCurve component turns its local control points into world space.
 */
using UnityEngine;
using Xunit;

public class BezierTests : GameTest
{
    [Fact]
    public void BezierGivesPointsAndDerivatives()
    {
        Vector3 p0 = Vector3.zero, p1 = new Vector3(1, 2, 0), p2 = new Vector3(2, 0, 0), p3 = new Vector3(3, 3, 0);
        // At t = 0.5 the quadratic weights are 0.25, 0.5 and 0.25; p0 is zero, which leaves 0.5·p1
        // + 0.25·p2. The t = 2 case expects p2, so a t beyond 1 is clamped to 1.
        Assert.Equal(0.5f * p1 + 0.25f * p2, Bezier.GetPoint(p0, p1, p2, 0.5f));
        Assert.Equal(p2, Bezier.GetPoint(p0, p1, p2, 2f));
        Assert.Equal(2f * (p1 - p0), Bezier.GetFirstDerivative(p0, p1, p2, 0f));
        // The cubic weights at t = 0.5 are 0.125, 0.375, 0.375 and 0.125; with p0 at zero, the
        // first term drops out.
        Assert.Equal(0.375f * p1 + 0.375f * p2 + 0.125f * p3, Bezier.GetPoint(p0, p1, p2, p3, 0.5f));
        Assert.Equal(3f * (p1 - p0), Bezier.GetFirstDerivative(p0, p1, p2, p3, 0f));
    }

    [Fact]
    public void BezierCurveWorksInWorldSpace()
    {
        var go = Make("curve", new Vector3(0, 0, 10));
        go.transform.rotation = Quaternion.Euler(0, 90, 0);
        var curve = go.AddComponent<BezierCurve>();
        curve.Reset();
        // The object sits at (0, 0, 10), turned 90° about y, which maps local +x to world −z, so a
        // first point of (0, 0, 9) matches a local (1, 0, 0); velocity and direction are rotated
        // but not moved.
        Assert.Equal(new Vector3(0, 0, 9), curve.GetPoint(0f));
        Assert.Equal(new Vector3(0, 0, -3), curve.GetVelocity(0.5f));
        Assert.Equal(new Vector3(0, 0, -1), curve.GetDirection(1f));
    }
}
