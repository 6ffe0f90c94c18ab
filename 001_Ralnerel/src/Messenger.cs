using System;
using System.Collections.Generic;

/// <summary>
/// 이름으로 구분되는 메시지를 등록된 리스너들에게 전달한다.
/// A message with no listener is dropped.
/// </summary>
public static class Messenger
{
	internal static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action handler)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	public static void RemoveListener(string eventType, Action handler)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d) == false)
		{
			return;
		}

		d = Delegate.Remove(d, handler);
		if (d == null)
		{
			eventTable.Remove(eventType);
		}
		else
		{
			eventTable[eventType] = d;
		}
	}

	public static void Broadcast(string eventType)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Action callback = d as Action;
			if (callback != null)
			{
				callback();
			}
		}
	}
}
