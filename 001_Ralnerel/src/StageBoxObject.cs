/*
 * Holds three sprite references for one stage box; Start and Update do nothing.
 */
using UnityEngine;

public class StageBoxObject : MonoBehaviour {

	public UISprite spritePopupActive;
	public UISprite spriteActive;
	public UISprite spriteLock;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
