// Stand-in for the NGUI panel (not the original): alpha, depth and the clip region of a group of widgets.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
	public Vector2 clipOffset;
	/// <summary>Centre (x, y) and size (z, w) of the clip region in the panel's local space.</summary>
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

	public float width
	{
		get { return baseClipRegion.z; }
	}

	public float height
	{
		get { return baseClipRegion.w; }
	}

	/// <summary>The centre of the visible region in the panel's local space.</summary>
	public Vector3 ClipCenter()
	{
		return new Vector3(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, 0f);
	}
}
