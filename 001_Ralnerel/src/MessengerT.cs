using System;

/// <summary>
/// 인자 하나를 가진 메시지. Reaches the listeners of that name that take the argument.
/// </summary>
public static class Messenger<T>
{
	public static void Broadcast(string eventType, T arg1)
	{
		Delegate d;
		if (Messenger.eventTable.TryGetValue(eventType, out d))
		{
			Action<T> callback = d as Action<T>;
			if (callback != null)
			{
				callback(arg1);
			}
		}
	}
}
