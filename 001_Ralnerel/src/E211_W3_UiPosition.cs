/*
 * On start, moves the UI object to a fixed viewport position of the UI camera and then shifts it
 * by a world-space margin.
 */
using UnityEngine;

public class e211_W3_UiPosition : MonoBehaviour {

	public Camera UICam;
	public GameObject UIObj;

	public Vector3 ViewPortAlignRate = Vector3.zero;
	public Vector3 MarginsLength = Vector3.zero;

	// Use this for initialization
	void Start () {
		if(UIObj == null)
		{
			UIObj = gameObject;
		}

		// Only the z of this point, the distance from the camera, is kept, so the object keeps its
		// depth; an align rate of (1, 1) puts it at the top-right corner before MarginsLength is
		// added.
		Vector3 ViewPortPoint = UICam.WorldToViewportPoint(UIObj.transform.position);

		UIObj.transform.position = UICam.ViewportToWorldPoint(new Vector3(ViewPortAlignRate.x,
		                                                                  ViewPortAlignRate.y,
		                                                                  ViewPortPoint.z)) + MarginsLength;
	}
}
