/*
 * Serializable pair of 2D start and end positions, both starting at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class ShapePoint
{
	public Vector2 startPos;

	public Vector2 endPos;

	public ShapePoint()
	{
		startPos = Vector2.zero;
		endPos = Vector2.zero;
	}
}
