// Stand-in for the NGUI event trigger (not the original): runs its delegate lists on click, press and release.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void OnClick()
	{
		Run(onClick);
	}

	void OnPress(bool pressed)
	{
		Run(pressed ? onPress : onRelease);
	}

	void Run(List<EventDelegate> list)
	{
		UIEventTrigger previous = current;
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
}
