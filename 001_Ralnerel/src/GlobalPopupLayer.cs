/*
 * Keeps a single persistent GameObject on the Global UI Layer, raised 400 units on Y; any later
 * copy destroys itself in Awake before registering.
 */
using UnityEngine;

public class GlobalPopupLayer : MonoBehaviour
{
	private const int DEPTH = 100;
	private static GlobalPopupLayer instance;
	private GameObject popupLayer;

	private void Awake()
	{
		if(instance != null)
		{
			DestroyImmediate(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(gameObject);
		gameObject.layer = GetGameObjectLayer();
		gameObject.transform.Translate(Vector3.up * 400.0f);
	}

	public static int GetGameObjectLayer()
	{
		return LayerMask.NameToLayer ("Global UI Layer");
	}
}
