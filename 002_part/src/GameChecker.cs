/*
 * Check item that reacts to a tap or left-click release whose camera ray hits within 100 units,
 * unless processing is stopped or time is paused. In single mode a hit on its own object succeeds,
 * or, when the owning game item enforces an order, succeeds or fails by that order check. In multi
 * mode each listed collision object is hidden and counted on its first hit, and the step succeeds
 * once all are hit. Success hides the checker's own object.
 */
using UnityEngine;

[System.Serializable]
public class GameChecker : CbCheckItemBase
{
	public Camera cam;
	public bool bMultiMode;
	public GameObject[] checkCollisionItems;
	
	private int count_CheckItem;
	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;

	public override void Awake()
	{
		base.Awake ();

		// Falls back to the camera tagged MainCamera when none is assigned.
		if ( !cam )
			cam = Camera.main;

		if ( !cam )
			Debug.LogError ( "Can't find camera tagged MainCamera" );
		else
			camTransform = cam.transform;
	}

	public override void ResetData ()
	{
		base.ResetData ();
		
		count_CheckItem = 0;
		
		// Reactivates every collision object so a new round counts from zero.
		for ( int index = 0; index < checkCollisionItems.Length; index++ )
			checkCollisionItems[index].SetActive ( true );
	}

	public override void Update()
	{
		if ( bStopProcess == true )
			return;

		if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if ( Input.touchCount > 0 )
			{
				if ( Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled )
				{
					ray = cam.ScreenPointToRay ( Input.touches[0].position );
							
					if ( Physics.Raycast ( ray, out hit, 100.0f ) )
					{
						if ( Time.timeScale == 0 )
							return;

						CheckProcess ( hit );
					}
				}
			}
		}
		else
		{
			if ( Input.GetMouseButtonUp ( 0 ) )
			{
				ray = cam.ScreenPointToRay ( Input.mousePosition );
						
				if ( Physics.Raycast ( ray, out hit, 100.0f ) )
				{
					if ( Time.timeScale == 0 )
						return;

					CheckProcess ( hit );
				} 
			}
		}
	}

	public override void CheckProcess ( RaycastHit hit ) 
	{
		if ( !bMultiMode )
		{
			if ( hit.transform.gameObject == myGameObject && miniGameItemScript != null )
			{
				if ( miniGameItemScript.bOrderMode )
				{
					if ( miniGameItemScript.CheckOrderMode ( myGameObject ) )
						SuccessStep ();
					else
						FailStep ();
				}
				else
					SuccessStep ();
			}
		}
		else
		{
			for ( int index = 0; index < checkCollisionItems.Length; index++ )
			{
				// The activeSelf test stops a second hit on an already hidden object from counting
				// twice.
				if ( checkCollisionItems[index].activeSelf && hit.transform.gameObject == checkCollisionItems[index] )
				{
					checkCollisionItems[index].SetActive ( false );
					
					count_CheckItem++;
				}
			}
			
			if ( count_CheckItem == checkCollisionItems.Length )
				SuccessStep ();
		}
	}
	
	public override void SuccessStep ()
	{
		base.SuccessStep ();

		myGameObject.SetActive ( false );
	}
	
	public override void FailStep ()
	{
		base.FailStep ();
	}
}
