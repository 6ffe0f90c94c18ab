// Stand-in for the NGUI helper functions (not the original): sound, activation, parent search and widget creation as the scripts call them.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSource;

	/// <summary>Plays the clip on the shared UI sound source (state only in the engine stand-in).</summary>
	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f, 1f);
	}

	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null)
		{
			return null;
		}
		if (mSource == null)
		{
			GameObject go = new GameObject("NGUITools sound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.pitch = pitch;
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}

	public static void StopSound()
	{
		if (mSource != null)
		{
			mSource.Stop();
		}
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>The first T on the object or one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	/// <summary>
	/// The camera that draws the layer. The engine stand-in's cameras have no culling masks, so this is the camera whose
	/// object is on that layer, else the first camera there is.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		Camera[] cameras = Object.FindObjectsOfType<Camera>();
		foreach (Camera cam in cameras)
		{
			if (cam.gameObject.layer == layer)
			{
				return cam;
			}
		}
		return cameras.Length > 0 ? cameras[0] : null;
	}

	/// <summary>A new child of parent, on its layer, at its origin.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new child object of go holding a sprite from the atlas.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		GameObject child = AddChild(go);
		child.name = "Sprite";
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>Gives the object a BoxCollider the size of its widget.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null)
		{
			return null;
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
		}
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.ResizeCollider();
		}
		return box;
	}
}
