/*
 * Scales the object up by 30% and back, briefly showing overIcon once the enlarged size is
 * reached.
 */
using UnityEngine;
using System.Collections;

public class ZoomInOutIcon : MonoBehaviour {
	public GameObject overIcon;						//줌인 했을 때 입모양 보이는 아이콘
	
	private Vector3 defaultScale;
	private Vector3 zoomInScale;
	
	private bool zoomIn = true;
	private bool zoomOut;
	
	void Start () {
		defaultScale = gameObject.transform.localScale;
		
		zoomInScale = defaultScale;
		// e.g. a scale of (1, 1, 1) becomes (1.3, 1.3, 1.3).
		zoomInScale.x *= 1.3f;
		zoomInScale.y *= 1.3f;
		zoomInScale.z *= 1.3f;
	}
	
	void Update () {
	
	}
	
	void PlayZoom() {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", zoomInScale, "time", 1, "delay", 0, 
			"oncomplete", "onOverIcon", "oncompletetarget", gameObject));
		// The 1.5 s delay starts the shrink 0.5 s after the 1 s grow ends.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", defaultScale, "time", 1, "delay", 1.5f));
	}
	
	/// <summary>
	/// Called by the grow tween on completion; the icon shows for 0.5 s.
	/// </summary>
	IEnumerator onOverIcon() {
		overIcon.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		overIcon.SetActive(false);
	}
}
