// Stand-in for the NGUI scroll view (not the original): a panel whose content moves while its clip region stays in place;
// a drag on it (OnDrag) moves the content, its release centres a UICenterOnChild below it.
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

	/// <summary>A press stops the spring that moves the view; the release centres it on the child nearest the centre.</summary>
	void OnPress(bool pressed)
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (pressed && spring != null)
		{
			spring.enabled = false;
		}
		UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
		if (!pressed && center != null)
		{
			center.Recenter();
		}
	}

	/// <summary>A drag (screen pixels, one a panel unit) moves the content along the view's direction.</summary>
	void OnDrag(Vector2 delta)
	{
		MoveRelative(movement == Movement.Horizontal ? new Vector3(delta.x, 0f, 0f) : new Vector3(0f, delta.y, 0f));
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
