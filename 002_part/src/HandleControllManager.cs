/*
 * Steering control with three positions, left (0), centre (1) and right (2), driven both by mouse
 * drags on this object and by device tilt. Each move broadcasts ActionStart to the item for that
 * transition; from left or right the only move is back to centre, so the state never jumps
 * straight from one side to the other. Drag and tilt share the same state, and each is throttled
 * to one decision per half second by its own timer.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HandleControllManager : MonoBehaviour
{
	public GameObject leftActionItem;
	public GameObject centerLeftActionItem;
	public GameObject centerRightActionItem;
	public GameObject rightActionItem;

	private float centerPositionX = 420;
	private int state = 1;
	private float prePositionX;
	private float prePositionY;

	private bool bActionStart = true;

	private float plusRightPosition;
	private float plusLeftPosition;

	private float preRotationZ;

	private int CENTER = 1;
	private int RIGHT = 2;
	/// <summary>
	/// Left is never assigned, so it stays 0 and matches case 0 in both switches.
	/// </summary>
	private int LEFT;
	
	private float limitTime = 0.5f;
	private float timer;
	private float mouseTimer;

	public GameObject target;

	// Use this for initialization
	public virtual void Start ()
	{
		timer = limitTime;
		mouseTimer = limitTime;

		// Centre line sits at about 41% of screen width; on an 800-pixel screen it is about 325
		// pixels.
		centerPositionX = Screen.width / 2.46f;

		// Side offsets scale from an 800-pixel reference width: at 1600 pixels they become 90 and
		// 110.
		plusRightPosition = 45 * ( Screen.width / 800f );
		plusLeftPosition = 55 * ( Screen.width / 800f );
	}

	public virtual void OnMouseDown()
	{
		if ( Time.timeScale == 0 )
			return;

		prePositionX = Input.mousePosition.x;
		prePositionY = Input.mousePosition.y;

		Debug.Log ( "x : " + prePositionX + ", y : " + prePositionY );
	}

	public virtual void OnMouseUp()
	{
		Debug.Log ( "mouse up" );
	}

	public virtual void OnMouseDrag()
	{
		if ( Time.timeScale == 0 )
			return;

		if ( bActionStart == false )
			return;

		// Drags are judged only after the half-second timer runs out; the timer is reset after
		// each judged drag, whether or not the state changes.
		mouseTimer -= Time.deltaTime;

		if ( mouseTimer >= 0 )
			return;

		// Both axes must have moved at least 5 pixels since the press, so purely horizontal or
		// vertical drags are ignored.
		if ( Mathf.Abs ( prePositionX - Input.mousePosition.x ) < 5 )
			return;
			
		if ( Mathf.Abs ( prePositionY - Input.mousePosition.y ) < 5 )
			return;

		float curPositionX = Input.mousePosition.x;
		float plusX = curPositionX - prePositionX;
		float plusY = Input.mousePosition.y - prePositionY;


		switch ( state )
		{
			case 1 :
				// Direction is read relative to the centre line: left of it, moving down and left
				// turns left; right of it, moving up and left also turns left.
				if ( ( curPositionX <= centerPositionX && plusX < 0 && plusY < 0 ) ||
						 ( curPositionX > centerPositionX && plusX < 0 && plusY > 0 ) )
				{
					state = LEFT;
				
					leftActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
				else if ( ( curPositionX <= centerPositionX && plusX > 0 && plusY > 0 ) ||  
							 ( curPositionX > centerPositionX && plusX > 0 && plusY < 0 ) )
				{
					state = RIGHT;
				
					rightActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			break;
			
			case 0 :
				if ( ( curPositionX <= centerPositionX - 0.5f && plusX > 0 && plusY > 0 ) ||
						 ( curPositionX > centerPositionX - plusLeftPosition && plusX > 0 && plusY < 0 ) )
				{
					state = CENTER;

					centerRightActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			break;
			
			case 2 :
				if ( ( curPositionX <= centerPositionX + 0.8f && plusX < 0 && plusY < 0 ) ||  
						 ( curPositionX > centerPositionX + plusRightPosition && plusX < 0 && plusY > 0 ) )
				{
					state = CENTER;

					centerLeftActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			break;
		}	

		mouseTimer = limitTime;
	}

	public virtual void StartTouch ()
	{
		bActionStart = true;
	}

	public virtual void StopTouch ()
	{
		bActionStart = false;
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		if ( bActionStart == false )
			return;

		timer -= Time.deltaTime;

		if ( timer >= 0 )
			return;

		// Tilt along the device x axis beyond 0.4 either way counts as a turn; smaller values
		// leave the state unchanged.
		float curPositionX = Input.acceleration.x;

		switch ( state )
		{
			case 1 :
				if ( curPositionX < -0.4f )
				{
					state = LEFT;

					leftActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
				else if ( curPositionX > 0.4f )
				{
					state = RIGHT;

					rightActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			break;
			
			case 2 :
				if ( curPositionX < -0.4f )
				{
					state = CENTER;

					centerLeftActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			break;
			
			case 0 :
				if ( curPositionX > 0.4f )
				{
					state = CENTER;

					centerRightActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			break;
		}

		preRotationZ = Input.acceleration.x;

		timer = limitTime;
	}

	public virtual void Main () {}
}
