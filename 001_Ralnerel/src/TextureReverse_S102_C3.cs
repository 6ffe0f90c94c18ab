/*
 * Mirrors the material's texture once at Start by negating one axis of mainTextureScale; with both
 * flags set, the Y assignment replaces the X one, leaving only a vertical flip.
 */
using UnityEngine;

public class TextureReverse_S102_C3 : MonoBehaviour {

	public bool isReverseX;
	public bool isReverseY;
	
	// Use this for initialization
	void Start ()
	{
		if(isReverseX == true)
			renderer.material.mainTextureScale = new Vector2(-1f, 1f);		
		if(isReverseY == true)
			renderer.material.mainTextureScale = new Vector2(1f, -1f);		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
