/*
 * Holds a skin's top objects and background sprite, and records whether the default skin prefab
 * was used.
 */
using UnityEngine;

public class ShopSkin : MonoBehaviour {
	public GameObject[] topSkinObjs;
	public UISprite bgSprite;

	private bool isDefault;

	public void SetSkinType(bool _isDefault)
	{
		isDefault = _isDefault;
	}

	public bool IsDefaultSkin()
	{
		return isDefault;
	}
}
