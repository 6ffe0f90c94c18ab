// Stand-in for the NGUI button (not the original): runs its onClick delegates on a click and keeps its enabled and colour state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public GameObject tweenTarget;
	public Color disabledColor = Color.grey;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	Color mDefaultColor = Color.white;
	Color mStartingColor = Color.white;
	bool mColorsKnown;

	void Awake()
	{
		KnowColors();
	}

	/// <summary>The colour the button shows while enabled; setting it recolours the target widget.</summary>
	public Color defaultColor
	{
		get
		{
			KnowColors();
			return mDefaultColor;
		}
		set
		{
			KnowColors();
			mDefaultColor = value;
			if (isEnabled)
			{
				SetWidgetColor(value);
			}
		}
	}

	/// <summary>Whether the button takes clicks: its collider (or, without one, the component) is enabled.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			else
			{
				enabled = value;
			}
			SetWidgetColor(value ? defaultColor : disabledColor);
		}
	}

	/// <summary>Puts back the colour the target widget had when the button woke.</summary>
	public void ResetDefaultColor()
	{
		KnowColors();
		defaultColor = mStartingColor;
	}

	void OnClick()
	{
		if (!isEnabled)
		{
			return;
		}
		UIButton previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = previous;
		}
	}

	UIWidget TargetWidget()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		return go.GetComponent<UIWidget>();
	}

	void KnowColors()
	{
		if (mColorsKnown)
		{
			return;
		}
		mColorsKnown = true;
		UIWidget widget = TargetWidget();
		if (widget != null)
		{
			mStartingColor = widget.color;
			mDefaultColor = widget.color;
		}
	}

	void SetWidgetColor(Color c)
	{
		UIWidget widget = TargetWidget();
		if (widget != null)
		{
			widget.color = c;
		}
	}
}
