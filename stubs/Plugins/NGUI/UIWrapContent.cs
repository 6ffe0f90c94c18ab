// Stand-in for the NGUI wrap content (not the original): a few children spaced itemSize apart that move to the far end as the scroll view passes them, reporting each new index.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	/// <summary>Lowest and highest index an item may take; equal values mean no limit.</summary>
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	readonly List<Transform> mChildren = new List<Transform>();

	bool Horizontal
	{
		get
		{
			UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
			return view == null || view.movement == UIScrollView.Movement.Horizontal;
		}
	}

	void Start()
	{
		SortAlphabetically();
	}

	void Update()
	{
		WrapContent();
	}

	/// <summary>Orders the active children by name, spaces them itemSize apart from the origin and reports each one's index.</summary>
	public void SortAlphabetically()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				mChildren.Add(child);
			}
		}
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		bool horizontal = Horizontal;
		for (int i = 0; i < mChildren.Count; i++)
		{
			Vector3 pos = mChildren[i].localPosition;
			if (horizontal)
			{
				pos.x = i * itemSize;
				pos.y = 0f;
			}
			else
			{
				pos.x = 0f;
				pos.y = -i * itemSize;
			}
			mChildren[i].localPosition = pos;
			UpdateItem(mChildren[i], i);
		}
		WrapContent();
	}

	/// <summary>Moves each child that has left the visible span by the length of the whole row, within minIndex..maxIndex.</summary>
	public void WrapContent()
	{
		if (mChildren.Count == 0 || itemSize <= 0)
		{
			return;
		}
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null)
		{
			return;
		}
		bool horizontal = Horizontal;
		Vector3 center = transform.InverseTransformPoint(panel.transform.TransformPoint(panel.ClipCenter()));
		float extents = itemSize * mChildren.Count * 0.5f;
		float span = extents * 2f;
		bool limited = minIndex != maxIndex;
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform child = mChildren[i];
			if (child == null)
			{
				continue;
			}
			Vector3 pos = child.localPosition;
			float along = horizontal ? pos.x : pos.y;
			float middle = horizontal ? center.x : center.y;
			float shift = 0f;
			if (along - middle < -extents)
			{
				shift = span;
			}
			else if (along - middle > extents)
			{
				shift = -span;
			}
			if (shift == 0f)
			{
				continue;
			}
			float moved = along + shift;
			int realIndex = Mathf.RoundToInt(moved / itemSize);
			if (limited && (realIndex < minIndex || realIndex > maxIndex))
			{
				continue;
			}
			if (horizontal) pos.x = moved; else pos.y = moved;
			child.localPosition = pos;
			UpdateItem(child, i);
		}
	}

	void UpdateItem(Transform item, int wrapIndex)
	{
		if (onInitializeItem == null)
		{
			return;
		}
		Vector3 pos = item.localPosition;
		int realIndex = Horizontal ? Mathf.RoundToInt(pos.x / itemSize) : Mathf.RoundToInt(pos.y / itemSize);
		onInitializeItem(item.gameObject, wrapIndex, realIndex);
	}
}
