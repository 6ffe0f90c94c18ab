/*
 * Shows the pressed icon instead of the normal one while the mouse is held on this object, and
 * restores it on release, exit or disable; input is ignored while time is paused.
 */
using UnityEngine;

[System.Serializable]
public class Button : MonoBehaviour
{
	public GameObject normalIcon;
	public GameObject pressIcon;

	public virtual void OnMouseDown()
	{
		if ( Time.timeScale == 0 )
			return;

		pressIcon.SetActive ( true );
		normalIcon.SetActive ( false );
	}
	
	public virtual void OnMouseUp()
	{
		if ( Time.timeScale == 0 )
			return;

		pressIcon.SetActive ( false );
		normalIcon.SetActive ( true );
	}

	/// <summary>
	/// Leaving the object is handled exactly as a release.
	/// </summary>
	public virtual void OnMouseExit()
	{
		OnMouseUp ();
	}
	
	public virtual void OnDisable()
	{
		OnMouseUp ();
	}

	public virtual void Main () {}
}
