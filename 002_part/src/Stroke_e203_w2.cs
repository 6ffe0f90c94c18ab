/*
 * Serializable stroke settings: enabled starts false and width starts at 1.
 */
using System;
[System.Serializable]
public class Stroke_e203_w2
{
	public bool enabled;

	public float width;

	public Stroke_e203_w2()
	{
		width = 1f;
	}
}
