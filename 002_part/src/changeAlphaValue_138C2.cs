/*
 * Fades the target's material alpha toward alphaValue at speed per second, beginning delayTime
 * seconds after ActionStart. The direction is fixed when ActionStart runs: above the goal fades
 * out, at or below fades in. On reaching the goal the alpha is snapped to it, and if gameMgr is
 * set ActionEnd is sent to it, after a fade-out only when bSign is false (which also shows
 * cleanEff and hides this object) and after a fade-in only when bSign is true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class changeAlphaValue_138C2 : MonoBehaviour
{
	public bool bSign;
	public GameObject target;
	public GameObject gameMgr;
	public GameObject cleanEff;
	public float delayTime;
	public float alphaValue;
	public float speed = 1.0f;
	private bool bFadeOut;
	private bool bActionStart;
	
	// Use this for initialization
	public virtual void Start ()
	{

	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if ( bActionStart == false )
			return;
			
		if ( bFadeOut )
		{
			if ( target.renderer.material.color.a > alphaValue )
			{
				// Example: at speed 1 and 60 frames per second alpha drops about 0.017 per frame,
				// so fading from 1 to 0 takes about a second.
				float _alphaValue = target.renderer.material.color.a - Time.deltaTime * speed;
				
				Color _color = target.renderer.material.color;
				_color.a = _alphaValue;
	
				target.renderer.material.color = _color;
			}
			else
			{
				// Snapping to the goal removes any overshoot from the last per-frame step.
				float _alphaValue = alphaValue;
				
				Color _color = target.renderer.material.color;
				_color.a = _alphaValue;
	
				target.renderer.material.color = _color;
	
				bActionStart = false;
	
				if ( bSign == false && gameMgr != null )
				{
					gameMgr.SendMessage ( "ActionEnd", SendMessageOptions.DontRequireReceiver );
					
					cleanEff.SetActive ( true );
					
					this.gameObject.SetActive ( false );
				}
			}
		}
		else
		{
			if ( target.renderer.material.color.a <= alphaValue )
			{
				float _alphaValue = target.renderer.material.color.a + Time.deltaTime * speed;
				
				Color _color = target.renderer.material.color;
				_color.a = _alphaValue;
	
				target.renderer.material.color = _color;
			}
			else
			{
				float _alphaValue = alphaValue;
				
				Color _color = target.renderer.material.color;
				_color.a = _alphaValue;
	
				target.renderer.material.color = _color;

				bActionStart = false;
				
				if ( bSign == true && gameMgr != null )
					gameMgr.SendMessage ( "ActionEnd", SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	public virtual IEnumerator ActionStart ()
	{
		float curAlphaValue = target.renderer.material.color.a;

		if ( curAlphaValue > alphaValue )
			bFadeOut = true;
		else
			bFadeOut = false;

		yield return new WaitForSeconds ( delayTime );

		bActionStart = true;
	}

	public virtual void ActionStop ()
	{
		bActionStart = false;
	}

	public virtual void Main () {}
}
