// Stand-in for the NGUI stretch script (not the original): sizes the widget on its object to its container (widget or panel) or the screen.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public enum Style
	{
		None,
		Both
	}

	public Style style = Style.None;
	public GameObject container;

	void Update()
	{
		if (style == Style.None)
		{
			return;
		}
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null)
		{
			return;
		}
		Vector2 size = ContainerSize();
		int w = Mathf.RoundToInt(size.x);
		int h = Mathf.RoundToInt(size.y);
		if (w == widget.width && h == widget.height)
		{
			return;
		}
		widget.width = w;
		widget.height = h;
		if (widget.autoResizeBoxCollider)
		{
			widget.ResizeCollider();
		}
	}

	Vector2 ContainerSize()
	{
		if (container != null)
		{
			UIWidget w = container.GetComponent<UIWidget>();
			if (w != null)
			{
				return new Vector2(w.width, w.height);
			}
			UIPanel p = container.GetComponent<UIPanel>();
			if (p != null)
			{
				return new Vector2(p.width, p.height);
			}
		}
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		if (root != null && Screen.height > 0)
		{
			return new Vector2(root.activeHeight * (float)Screen.width / Screen.height, root.activeHeight);
		}
		return new Vector2(Screen.width, Screen.height);
	}
}
