/*
 * Works out the top and bottom screen edges in NGUI root units. Awake caches them in static
 * fields, while the static getters recompute them from any object.
 */
using UnityEngine;

public class NGUIScreenSize : MonoBehaviour
{
	static float _top;
	static float _bottom;

	static public float top    { get { return _top; } }
	static public float bottom { get { return _bottom; } }
	
	void Awake ()
	{
		Vector2 size = Calculate (gameObject);

		_top = size.y;
		_bottom = -_top;
	}

	static Vector2 Calculate (GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot> (go);
		// Example: activeHeight 1280 on a 1920-pixel-high screen gives a scale of 0.667, so height
		// is 1280 and top is 640.
		float scale = (float)root.activeHeight / Screen.height;
		float width = Mathf.Ceil (Screen.width * scale);
		float height = Mathf.Ceil (Screen.height * scale);

		return new Vector2 (-width / 2f, height / 2f);
	}
	static public float GetTopPos (GameObject go) { return Calculate (go).y; }
	static public float GetBottomPos (GameObject go) { return -Calculate (go).y; }
}
