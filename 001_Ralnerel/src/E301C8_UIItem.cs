/*
 * Holds the item's index and success flag, which the controller and item creator read. SetSuccess
 * plays a collect effect: a shader swap, a fade to zero alpha, a 3-unit move back in z and a
 * fourfold scale-up. SetFail disables the collider and hides the object.
 */
using UnityEngine;

public class E301C8_UIItem : MonoBehaviour 
{
	public int index;
	public bool bSuccess = true;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void SetSuccess()
	{
		gameObject.layer = 5;
		// The shader is swapped so the alpha tween below can show.
		gameObject.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveBy(gameObject, iTween.Hash("z", -3f));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", gameObject.transform.localScale * 4, "easetype", iTween.EaseType.easeOutCubic));
	}

	void SetFail()
	{
		collider.enabled = false;
		collider.isTrigger = false;
		gameObject.SetActive(false);
	}
}
