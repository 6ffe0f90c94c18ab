/*
 * Contract for a Bezier waypoint that exposes left and right control points and a read-only
 * position.
 */
using UnityEngine;

public interface IBezierWaypoint {
	IBezierControlPoint LeftPoint {
		get;
	}
	
	IBezierControlPoint RightPoint {
		get;
	}
	
	Vector3 CurrentPosition {
		get;
	}
}
