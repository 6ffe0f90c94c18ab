// Stand-in for the NGUI grid (not the original): lays its active children out in cells, row by row or column by column.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per line before a new line starts (0: a single line).</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start()
	{
		Reposition();
	}

	/// <summary>The active children, in hierarchy order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	/// <summary>Places the active children: the first at the grid's origin, then one cell further right (or down) each.</summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			Vector3 pos = list[i].localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				pos.x = along * cellWidth;
				pos.y = -line * cellHeight;
			}
			else
			{
				pos.x = line * cellWidth;
				pos.y = -along * cellHeight;
			}
			list[i].localPosition = pos;
		}
	}
}
