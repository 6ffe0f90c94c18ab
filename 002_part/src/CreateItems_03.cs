/*
 * Serializable setting holders for line, eraser, brush and stroke tools. The constructors set
 * widths to 1, eraser hardness to 1 and brush spacing to 10.
 */
using UnityEngine;

[System.Serializable]
public class LineTool_105C3
{
	public float width;
	
	public LineTool_105C3 ()
	{
		width = 1;
	}
}

[System.Serializable]
public class EraserTool_105C3
{
	public float width;
	public float hardness;
	
	public EraserTool_105C3 ()
	{
		width = 1;
		hardness = 1;
	}
}

[System.Serializable]
public class BrushTool_105C3
{
	public float width;
	public float hardness;
	/// <summary>
	/// The constructor does not set brush hardness, so it starts at 0.
	/// </summary>
	public float spacing;
	
	public BrushTool_105C3 ()
	{
		width = 1;
		spacing = 10;
	}
}

[System.Serializable]
public class Stroke_105C3
{
	public bool enabled;
	public float width;
	
	public Stroke_105C3 ()
	{
		width = 1;
	}
}
