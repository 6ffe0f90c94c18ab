// Stand-in for the NGUI widget base class (not the original): colour, alpha, depth, size and pivot of a UI element, kept as state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Left,
		Center
	}

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public bool autoResizeBoxCollider;

	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	/// <summary>Fits the object's BoxCollider to the widget's size and pivot.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null)
		{
			return;
		}
		Vector2 offset = PivotOffset();
		box.size = new Vector3(width, height, box.size.z);
		box.center = new Vector3((0.5f - offset.x) * width, (offset.y - 0.5f) * height, box.center.z);
	}

	/// <summary>No widget of the stand-in is anchored to another, so there is nothing to reset.</summary>
	public void ResetAnchors()
	{
	}

	/// <summary>The pivot as fractions of the size from the left (x) and from the bottom (y).</summary>
	public Vector2 PivotOffset()
	{
		switch (pivot)
		{
		case Pivot.TopLeft:
			return new Vector2(0f, 1f);
		case Pivot.Left:
			return new Vector2(0f, 0.5f);
		default:
			return new Vector2(0.5f, 0.5f);
		}
	}
}
