/*
 * Scales its own GameObject up and back down from a coroutine that Start launches and that reads
 * shared bool flags every frame. Each public ActionStart_ method calls ResetData and then sets
 * these flags to choose a mode. The modes are a repeating pulse, a pulse that TimeCheck ends after
 * playTime seconds, a touch hold that grows to value_MaxScale and stays there, and a touch-fail
 * bump that grows to a smaller scale and returns to 1. ActionStop and TimeCheck both end the
 * current mode through ResetData, which restores unit scale and hides the glow object.
 */
using UnityEngine;
using System.Collections;

public class Effect_ZoomInOutForMap : MonoBehaviour {
	public float speed = 1f;
	
	public bool bLoop = true;
	public float playTime;
	public float value_MaxScale = 1.2f;
	

	public bool bTouchMode = false;
	public bool bTouchFail = false;

	
	public bool bOutGlowShow = false;
	public GameObject obj_OutGlowEffect;
	private GameObject myGameObject;
	
	private bool bZoomIn = true;
	private bool bZoomOut = false;
	private float value_FailScale = 1.2f;

	public bool bStartEffect = false;

	public void Start()
	{
		myGameObject = gameObject;

		if( obj_OutGlowEffect != null )
			obj_OutGlowEffect.SetActive( false );

		// value_FailScale lies halfway between 1 and the maximum: with value_MaxScale 1.2 it is
		// 1.1.
		value_FailScale = 1f + ( ( value_MaxScale - 1f ) / 2f );
		StartCoroutine ("ProcessAction");
	}

	public void ResetData()
	{
		// With bStartEffect false the loop only yields, so the object stays at unit scale until an
		// ActionStart_ method sets it again.
		bStartEffect = false;

		if( obj_OutGlowEffect != null )
			obj_OutGlowEffect.SetActive( false );
		
		myGameObject.transform.localScale = new Vector3( 1f, 1f, 1f );

		bZoomIn = false;
		bZoomOut = false;
		
		bLoop = false;
		bTouchMode = false;
	}

	public IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds( playTime );
		ResetData();
	}
	
	public IEnumerator ProcessAction()
	{
		while( true )
		{
			if( bStartEffect )
			{
				if( bTouchMode )
				{
					if( bTouchFail )
					{
						if( bZoomIn )
						{
							// Scale grows by speed per second. Once it passes value_FailScale it
							// is clamped, held for 0.1 s, and then switched to shrinking.
							if( myGameObject.transform.localScale.x > value_FailScale )
							{
								myGameObject.transform.localScale = new Vector3( value_FailScale, value_FailScale, value_FailScale );
								
								yield return new WaitForSeconds( 0.1f );
								bZoomIn = false;
								bZoomOut = true;
							}
							else
							{
								myGameObject.transform.localScale += new Vector3( ( Time.deltaTime * speed ), ( Time.deltaTime * speed ), ( Time.deltaTime * speed ) );
							}
						}
						
						if( bZoomOut )
						{
							if( myGameObject.transform.localScale.x > 1f )
							{
								myGameObject.transform.localScale -= new Vector3( ( Time.deltaTime * speed ), ( Time.deltaTime * speed ), ( Time.deltaTime * speed ) );
							}
							else
							{
								// Both flags stay false after this snap, so the fail bump plays
								// once and the object then rests even though bStartEffect is still
								// true.
								myGameObject.transform.localScale = new Vector3( 1f, 1f, 1f );

								bZoomIn = false;
								bZoomOut = false;
							}
						}
					}
					else
					{
						// A touch without failure never shrinks: the object grows to
						// value_MaxScale and is then clamped there every frame, with the glow
						// shown if allowed.
						if( myGameObject.transform.localScale.x < value_MaxScale )
						{
							myGameObject.transform.localScale += new Vector3( ( Time.deltaTime * speed ), ( Time.deltaTime * speed ), ( Time.deltaTime * speed ) );
						}
						else
						{
							myGameObject.transform.localScale = new Vector3( value_MaxScale, value_MaxScale, value_MaxScale );
							
							if( obj_OutGlowEffect != null && bOutGlowShow )
								obj_OutGlowEffect.SetActive( true );
						}
					}
				}
				else
				{
					if( bZoomIn )
					{
						// The test uses >, so scale can overshoot by up to one frame's step before
						// the clamp; with speed 1 at 60 fps that step is about 0.017.
						if( myGameObject.transform.localScale.x > value_MaxScale )
						{
							myGameObject.transform.localScale = new Vector3( value_MaxScale, value_MaxScale, value_MaxScale );

							if( obj_OutGlowEffect != null && bOutGlowShow )
								obj_OutGlowEffect.SetActive( true );
							
							yield return new WaitForSeconds( 0.3f );
							bZoomIn = false;
							bZoomOut = true;
						}
						else
						{
							myGameObject.transform.localScale += new Vector3( ( Time.deltaTime * speed ), ( Time.deltaTime * speed ), ( Time.deltaTime * speed ) );
						}
					}
					
					if( bZoomOut )
					{
						if( obj_OutGlowEffect != null && obj_OutGlowEffect.activeSelf )
							obj_OutGlowEffect.SetActive( false );
						
						if( myGameObject.transform.localScale.x > 1f )
						{
							myGameObject.transform.localScale -= new Vector3( ( Time.deltaTime * speed ), ( Time.deltaTime * speed ), ( Time.deltaTime * speed ) );
						}
						else
						{
							myGameObject.transform.localScale = new Vector3( 1f, 1f, 1f );

							// Re-arming zoom-in repeats the pulse. bLoop is not read here, so the
							// timed mode also repeats until TimeCheck resets it.
							bZoomIn = true;
							bZoomOut = false;
						}
					}
				}
			}
			
			yield return null;
		}
	}

	public void ActionStop()
	{
		ResetData();
		StopCoroutine ("TimeCheck");
	}
	
	public void ActionStart_PlayTime()
	{
		ResetData();
		
		bStartEffect = true;
		
		bZoomIn = true;

		bZoomOut = false;
		
		bLoop = false;
		bTouchMode = false;

		// Stopping by name before restarting keeps a single timer, so an older timer cannot reset
		// a newer effect early.
		StopCoroutine ("TimeCheck");
		StartCoroutine ("TimeCheck");
	}
	
	public void ActionStart_Loop()
	{
		ResetData();
		
		bStartEffect = true;
		
		
		bZoomIn = true;
		
		bZoomOut = false;

		bLoop = true;
		bTouchMode = false;

		bOutGlowShow = false;

		StopCoroutine ("TimeCheck");
	}

	public void ActionStart_LoopEffect()
	{
		ResetData();
		
		bStartEffect = true;
		
		
		bZoomIn = true;
		
		bZoomOut = false;
		
		bLoop = true;
		bTouchMode = false;
		
		bOutGlowShow = true;
		
		StopCoroutine ("TimeCheck");
	}
	
	public void ActionStart_Touch()
	{
		ResetData();

		bStartEffect = true;

		// Both zoom flags start false because the non-fail touch branch does not read them.
		bZoomIn = false;
		
		bZoomOut = false;
		
		bLoop = false;
		bTouchMode = true;

		bTouchFail = false;

		bOutGlowShow = true;

		StopCoroutine ("TimeCheck");
	}

	public void ActionStart_TouchFail()
	{
		// A fail touch is ignored whenever bLoop is true: after ActionStart_Loop or
		// ActionStart_LoopEffect, and by its default before any reset.
		if( bLoop == true ) return;
		
		ResetData();
		
		bStartEffect = true;
		
		bZoomIn = true;
		
		bZoomOut = false;
		
		bLoop = false;
		bTouchMode = true;

		bTouchFail = true;

		StopCoroutine ("TimeCheck");
	}
}
