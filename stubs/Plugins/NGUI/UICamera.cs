// Stand-in for the NGUI event camera (not the original): sends UI events (OnPress, OnClick, OnSelect, ...) to objects as messages.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> cameras = new List<UICamera>();

	public bool useMouse = true;
	public bool useTouch = true;

	/// <summary>The object that took the last press; it gets OnSelect(false) when another one is pressed.</summary>
	public static GameObject selectedObject;

	/// <summary>The first enabled event camera.</summary>
	public static UICamera eventHandler
	{
		get
		{
			foreach (UICamera cam in cameras)
			{
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
				{
					return cam;
				}
			}
			return null;
		}
	}

	void Awake()
	{
		cameras.Add(this);
	}

	void OnDestroy()
	{
		cameras.Remove(this);
	}

	/// <summary>
	/// Sends funcName to the object (with obj as its argument when given) if it is active. A press also moves the selection:
	/// the old selection gets OnSelect(false), the pressed object OnSelect(true). A click is OnPress(true), OnPress(false), OnClick.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy)
		{
			return;
		}
		if (funcName == "OnPress" && obj is bool && (bool)obj && selectedObject != go)
		{
			GameObject previous = selectedObject;
			selectedObject = go;
			if (previous != null && previous.activeInHierarchy)
			{
				previous.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			}
			go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
		if (obj == null)
		{
			go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}
