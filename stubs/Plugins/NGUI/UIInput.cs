// Stand-in for the NGUI text input (not the original): keeps its value, shows it (or the default text) on its label, runs onChange and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";
	string mDefaultText;
	int mCursor = -1;
	bool mChanging; // a value set by an onChange handler does not run onChange again

	void Awake()
	{
		if (label == null)
		{
			label = GetComponentInChildren<UILabel>();
		}
		if (mDefaultText == null && label != null)
		{
			mDefaultText = label.text;
		}
		UpdateLabel();
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string next = value ?? "";
			mCursor = -1;
			if (next == mValue)
			{
				return;
			}
			mValue = next;
			UpdateLabel();
			if (mChanging)
			{
				return;
			}
			mChanging = true;
			try { Run(onChange); }
			finally { mChanging = false; }
		}
	}

	/// <summary>The text shown while the value is empty.</summary>
	public string defaultText
	{
		get { return mDefaultText ?? ""; }
		set
		{
			mDefaultText = value;
			UpdateLabel();
		}
	}

	/// <summary>The caret position; at the end of the value unless set.</summary>
	public int cursorPosition
	{
		get { return mCursor < 0 ? mValue.Length : Mathf.Min(mCursor, mValue.Length); }
		set { mCursor = Mathf.Clamp(value, 0, mValue.Length); }
	}

	/// <summary>Runs the onSubmit delegates with current set to this input, as the Enter key does.</summary>
	public void Submit()
	{
		Run(onSubmit);
	}

	void Run(List<EventDelegate> list)
	{
		UIInput previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = previous;
		}
	}

	void UpdateLabel()
	{
		if (label == null)
		{
			return;
		}
		label.text = string.IsNullOrEmpty(mValue) ? defaultText : mValue;
		if (!string.IsNullOrEmpty(mValue))
		{
			label.color = activeTextColor;
		}
	}
}
