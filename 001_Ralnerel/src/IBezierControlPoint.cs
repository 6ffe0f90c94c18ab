/*
 * Contract for a Bezier handle that reports its side and a readable, writable position.
 */
using UnityEngine;

public interface IBezierControlPoint {
	BezierControlPointSide Side {
		get;
	}

	Vector3 CurrentPosition {
		get;
		set;
	}
}
