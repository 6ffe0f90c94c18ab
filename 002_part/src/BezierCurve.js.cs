/*
 * Turns a cubic Bézier segment into a table of sampled positions, a bounding rectangle and a rough
 * length, so later lookups by parameter are array reads instead of curve evaluations. BezierPoint
 * pairs an anchor and two handles with the curves on either side of it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BezierPoint
{	
	public Vector2  main;
	public Vector2  control1;
	public Vector2  control2;
	public BezierCurve  curve1;
	public BezierCurve  curve2;
	
	public BezierPoint ( Vector2 m, Vector2 l, Vector2 r  ){
		main = m;
		control1 = l;
		control2 = r;
	}
}

[System.Serializable]
public class BezierCurve
{
	public Vector2[] points;
	public float aproxLength;
	public Rect rect;
	
	public BezierCurve ( Vector2 main,  Vector2 control1,  Vector2 control2,  Vector2 end  ){ Init (main,control1,control2,end); }
	
	public virtual Vector2 Get ( float t  )
	{
		// Returns the nearest stored sample, with no interpolation: with 11 points, t = 0.5 and t
		// = 0.52 both give index 5.
		int index = (int)Mathf.Round(t * (points.Length - 1));
		return points[index];
	}
	
	public virtual void Init ( Vector2 p0,  Vector2 p1,  Vector2 p2,  Vector2 p3  )
	{	
		Vector2 topleft = new Vector2(Mathf.Infinity, Mathf.Infinity); 
		Vector2 topright = new Vector2(-Mathf.Infinity, -Mathf.Infinity);
		
		topleft.x = Mathf.Min (topleft.x, p0.x);
		topleft.x = Mathf.Min (topleft.x, p1.x);
		topleft.x = Mathf.Min (topleft.x, p2.x);
		topleft.x = Mathf.Min (topleft.x, p3.x);
		topleft.y = Mathf.Min (topleft.y, p0.y);
		topleft.y = Mathf.Min (topleft.y, p1.y);
		topleft.y = Mathf.Min (topleft.y, p2.y);
		topleft.y = Mathf.Min (topleft.y, p3.y);
		
		topright.x = Mathf.Max (topright.x, p0.x);
		topright.x = Mathf.Max (topright.x, p1.x);
		topright.x = Mathf.Max (topright.x, p2.x);
		topright.x = Mathf.Max (topright.x, p3.x);
		topright.y = Mathf.Max (topright.y, p0.y);
		topright.y = Mathf.Max (topright.y, p1.y);
		topright.y = Mathf.Max (topright.y, p2.y);
		topright.y = Mathf.Max (topright.y, p3.y);
		
		// This box holds the four control points, so it contains the whole curve, because a Bézier
		// curve stays inside the convex hull of its control points.
		rect = new Rect(topleft.x, topleft.y, topright.x - topleft.x, topright.y - topleft.y);
		
		List<Vector2> tmpPoints = new List<Vector2>();
		Vector2 a = Mathfx.CubicBezier(0f, p0, p1, p2, p3);		
		Vector2 b = Mathfx.CubicBezier(0.05f, p0, p1, p2, p3);		
		Vector2 c = Mathfx.CubicBezier(0.1f, p0, p1, p2, p3);			
		Vector2 d = Mathfx.CubicBezier(0.15f, p0, p1, p2, p3);		
		Vector2 e = Mathfx.CubicBezier(0.5f, p0, p1, p2, p3);		
		Vector2 f = Mathfx.CubicBezier(0.55f, p0, p1, p2, p3);		
		Vector2 g = Mathfx.CubicBezier(0.6f, p0, p1, p2, p3);						

		// The five chords span a quarter of the t range (0 to 0.15 and 0.5 to 0.6), which is why
		// the sum is multiplied by 4 below.
		aproxLength = Vector2.Distance(a, b) + Vector2.Distance(b, c) + Vector2.Distance(c, d) + Vector2.Distance(e, f) + Vector2.Distance(f, g);
		Debug.Log(Vector2.Distance(a, b) + "     " + Vector2.Distance(c, d) + "   " + Vector2.Distance(f, g));
		aproxLength *= 4;
	
		// The step gives about two samples per unit of length: aproxLength 10 gives a step of 0.05
		// and about 20 points, normally without t = 1. If all four points coincide, the length is
		// 0, the step is infinite and only the t = 0 point is stored.
		float iter = 0.5f/aproxLength;
		for (float t = 0.0f; t < 1.0f; t += iter)
		{
			tmpPoints.Add (Mathfx.CubicBezier(t, p0, p1, p2, p3));
		}	
		points = tmpPoints.ToArray();
	}
}
