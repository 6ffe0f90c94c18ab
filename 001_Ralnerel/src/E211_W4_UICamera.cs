/*
 * Zooms an orthographic UI camera. ZoomInCamera moves it to the indexed preset camera's position
 * while Update blends its size toward that preset's size. ZoomOutCamera moves and blends it back
 * to BasePoint. Both the iTween move and the size blend take ZoomInTime. ResetCamera snaps to the
 * base position and the size read at Start.
 */
using UnityEngine;

public class e211_W4_UICamera : MonoBehaviour {
	
	public Camera UICam;
	public Camera BasePoint;
	public Camera[] ZoomInCameraPoint;

	public int ZoomInIndex = 0;
	public float ZoomInTime = 1f;
	public string ZoomInEaseType = "linear";
	
	bool isZoomIn = false;
	bool isZoomOut = false;
	bool isZoomAction = false;

	float CurrentSize = 0f;

	public float CheckTime = 0;

	// Use this for initialization
	void Start () {
		CurrentSize = UICam.orthographicSize;
	}

	void Update()
	{
		if(isZoomAction)
		{
			// With ZoomInTime 1, CheckTime goes from 0 to 1 in one second; Lerp clamps its factor,
			// so a frame that overshoots still ends exactly at the preset size.
			CheckTime += Time.deltaTime/ZoomInTime;

			if(isZoomIn)
			{
				UICam.orthographicSize = Mathf.Lerp(CurrentSize, ZoomInCameraPoint[ZoomInIndex].orthographicSize, CheckTime);
			}
			else if(isZoomOut)
			{
				UICam.orthographicSize = Mathf.Lerp(ZoomInCameraPoint[ZoomInIndex].orthographicSize, BasePoint.orthographicSize, CheckTime);
			}

			if(CheckTime >= 1f)
			{
				isZoomAction = false;
				CheckTime = 0f;
			}
		}
	}

	public void ZoomInCamera(string strIndex)
	{
		// Repeat calls in the same direction are ignored until ZoomOutCamera or ResetCamera clears
		// the flag.
		if(isZoomIn == false)
		{
			ZoomInIndex = int.Parse(strIndex);

			iTween.MoveTo(UICam.gameObject, iTween.Hash("position", ZoomInCameraPoint[ZoomInIndex].transform.position,
			                                     "time", ZoomInTime,
			                                     "easetype", ZoomInEaseType));

			isZoomIn = true;
			isZoomOut = false;
			CheckTime = 0f;
			isZoomAction = true;
		}
	}

	public void ZoomOutCamera()
	{
		if(isZoomOut == false)
		{
			iTween.MoveTo(UICam.gameObject, iTween.Hash("position", BasePoint.transform.position,
			                                     "time", ZoomInTime,
			                                     "easetype", ZoomInEaseType));
			
			isZoomOut = true;
			isZoomIn = false;
			CheckTime = 0f;
			isZoomAction = true;
		}
	}

	public void ResetCamera()
	{
		isZoomIn = false;
		isZoomOut = false;

		UICam.transform.position = BasePoint.transform.position;
		UICam.orthographicSize = CurrentSize;
	}
}
