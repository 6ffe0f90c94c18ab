/*
 * Each frame, unless stopped by SetActionStop, casts a ray from the camera through where the first
 * touch ended (Android or iPhone) or where the left mouse button was released (other platforms).
 * If the ray hits this object within 100 units and time is not paused, ActionStart is sent to
 * ActionItem.
 */
using UnityEngine;

[System.Serializable]
public class ButtonSimpleMode : MonoBehaviour
{
	public Camera cam;
	public GameObject ActionItem;

	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Starts true, so taps are handled from the first frame until SetActionStop is called.
	/// </summary>
	private bool bActionStart = true;


	public virtual void Update()
	{
		if ( bActionStart == false )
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

	public virtual void CheckProcess ( RaycastHit hit )
	{
		if ( hit.transform.gameObject == this.gameObject )
			ActionPlay ();
	}

	public virtual void ActionPlay ()
	{
		ActionItem.SendMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
	}

	public virtual void SetActionStart ()
	{
		bActionStart = true;
	}

	public virtual void SetActionStop ()
	{
		bActionStart = false;
	}

	public virtual void Main () {}
}
