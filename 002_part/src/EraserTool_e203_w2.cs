/*
 * Serializable eraser settings with width and hardness both starting at 1.
 */
using System;
using UnityEngine;

[Serializable]
public class EraserTool_e203_w2
{
	public float width;

	public float hardness;

	public EraserTool_e203_w2()
	{
		width = 1f;
		hardness = 1f;
	}
}
