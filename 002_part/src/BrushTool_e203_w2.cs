/*
 * Serializable brush settings: width starts at 1, spacing at 10, hardness 0.
 */
using System;
using UnityEngine;

[Serializable]
public class BrushTool_e203_w2
{
	public float width;

	public float hardness;

	public float spacing;

	public BrushTool_e203_w2()
	{
		width = 1f;
		spacing = 10f;
	}
}
