/*
 * Creates alert popups from the prefab at components/AlertPopup. Each popup is parented under the
 * first controller that awoke and gets a depth above that controller's layerDepth.
 */
using UnityEngine;

public class AlertPopupController : MonoBehaviour {
	private static AlertPopupController instance = null;

	public int layerDepth = 70;
	void Awake () {
		if( instance == null )
		{
			instance = this;
		}
	}

	void OnDestroy()
	{

	}
	
	public static AlertPopup GetAlertPopup()
	{
		GameObject gob = GameObject.Instantiate (Resources.Load ("components/AlertPopup")) as GameObject;
		AlertPopup alertPopup = gob.GetComponent<AlertPopup> ();

		if (instance != null) 
		{
			gob.transform.parent = instance.transform;
			gob.transform.localScale = Vector3.one;
			gob.transform.localPosition = Vector3.zero;

			int childCount = instance.transform.childCount;
			// childCount already includes the new popup. With layerDepth 70 and no earlier
			// children, the depth is 70 + 1 + 1 = 72.
			int depth = instance.layerDepth + childCount + 1;
			
			alertPopup.SetDepth(depth);
		}
		return alertPopup;
	}
}
