// Stand-in for the NGUI scroll view (not the original): a panel whose content moves while its clip region stays in place.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical
	}

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	Vector3 mStartPosition;
	Vector2 mStartClipOffset;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	void Awake()
	{
		mStartPosition = transform.localPosition;
		UIPanel p = panel;
		mStartClipOffset = p != null ? p.clipOffset : Vector2.zero;
	}

	/// <summary>Scrolls back to where the view began, stopping any spring that was moving it.</summary>
	public void ResetPosition()
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null)
		{
			spring.enabled = false;
		}
		transform.localPosition = mStartPosition;
		UIPanel p = panel;
		if (p != null)
		{
			p.clipOffset = mStartClipOffset;
		}
	}

	/// <summary>Scrolls the content by delta (panel-local units), as a drag does.</summary>
	public void MoveRelative(Vector3 delta)
	{
		transform.localPosition += delta;
		UIPanel p = panel;
		if (p != null)
		{
			p.clipOffset -= new Vector2(delta.x, delta.y);
		}
	}
}
