// Stand-in for the NGUI toggle (not the original): an on/off value flipped by a click, exclusive within a group, with onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> all = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;

	void Awake()
	{
		all.Add(this);
		mValue = startsActive;
	}

	void OnDestroy()
	{
		all.Remove(this);
	}

	public bool value
	{
		get { return mValue; }
		set
		{
			if (value == mValue)
			{
				return;
			}
			if (!value && group != 0 && mValue && !AnotherOnInGroup())
			{
				// One toggle of a group stays on.
				return;
			}
			mValue = value;
			if (value && group != 0)
			{
				foreach (UIToggle other in all.ToArray())
				{
					if (other != this && other != null && other.group == group && other.mValue)
					{
						other.mValue = false;
						other.Changed();
					}
				}
			}
			Changed();
		}
	}

	void OnClick()
	{
		if (enabled)
		{
			value = !value;
		}
	}

	bool AnotherOnInGroup()
	{
		foreach (UIToggle other in all)
		{
			if (other != this && other != null && other.group == group && other.mValue)
			{
				return true;
			}
		}
		return false;
	}

	void Changed()
	{
		UIToggle previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = previous;
		}
	}
}
