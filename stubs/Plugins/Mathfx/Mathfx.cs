// Stand-in for the community 'Mathfx' maths helper: the cubic Bezier curve point that BezierCurve asks for.
using UnityEngine;

public static class Mathfx
{
	/// <summary>The point at t (0..1) of the cubic Bezier curve with end points p0, p3 and control points p1, p2.</summary>
	public static Vector2 CubicBezier(float t, Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3)
	{
		float u = 1f - t;
		return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
	}
}
