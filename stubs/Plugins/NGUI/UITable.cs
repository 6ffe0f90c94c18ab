// Stand-in for the NGUI table (not the original): lays its active children out in rows of a number of columns, each cell as big as its widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>Children per row (0: all in one row).</summary>
	public int columns = 1;
	public Vector2 padding = Vector2.zero;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		float y = 0f;
		int perRow = columns > 0 ? columns : Mathf.Max(1, list.Count);
		for (int start = 0; start < list.Count; start += perRow)
		{
			float x = 0f;
			float rowHeight = 0f;
			for (int i = start; i < start + perRow && i < list.Count; i++)
			{
				Vector2 size = SizeOf(list[i]);
				Vector3 pos = list[i].localPosition;
				pos.x = x + padding.x;
				pos.y = y - padding.y;
				list[i].localPosition = pos;
				x += size.x + padding.x * 2f;
				rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
			}
			y -= rowHeight;
		}
	}

	/// <summary>The largest widget size in the child's subtree, scaled by the child's scale.</summary>
	static Vector2 SizeOf(Transform child)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			size.x = Mathf.Max(size.x, w.width);
			size.y = Mathf.Max(size.y, w.height);
		}
		return new Vector2(size.x * child.localScale.x, size.y * child.localScale.y);
	}
}
