/*
 * A doll's show sequence run through chained iTween callbacks. StartShow plays the start sound and
 * drops the doll 2 units after startDelayValue, then calls ZoomIn. ZoomIn moves and scales the
 * doll to the configured zoom values, then enables the intersect range. ZoomOut needs ZoomIn to
 * have recorded basePosition first; it returns to that position and the Start scale, then sinks
 * the doll 3 units.
 */
using UnityEngine;

public class Doll_215C1 : MonoBehaviour {
	public	Vector3		zoomInScale;	
	public	Vector3		zoomInPos;		
	public	float		delayValue = 1.0f;
	public	float		startDelayValue = 3.0f;
	
	/// <summary>
	/// Captured in Start and restored by ZoomOut.
	/// </summary>
	Vector3				zoomOutScale;
	Vector3				basePosition;
	
	public GameObject	intersectRange;
	public GameObject	soundStart;
	public GameObject	soundEnd;
	
	// Use this for initialization
	void Start () {
		zoomOutScale = this.gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	public void StartShow(){
		soundStart.SetActive(true);
		iTween.MoveBy(this.gameObject, iTween.Hash("y",-2.0f, "time", 1.0f, "delay", startDelayValue, "oncomplete", "ZoomIn" ,"oncompletetarget", gameObject));
	}
	
	public void ZoomIn(){
		// Recorded after the 2-unit drop, so ZoomOut returns the doll to the dropped spot, not its
		// scene position.
		basePosition = this.gameObject.transform.position;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", zoomInPos, "time", delayValue, "delay" , 1.0f, "easeType", iTween.EaseType.linear));
		// The move takes delayValue seconds after a 1 s delay, while the scale takes 1 s after
		// delayValue; with the default 1.0 both run from 1 s to 2 s.
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", zoomInScale, "time", 1.0f, "delay", delayValue, "easeType", iTween.EaseType.linear, "oncomplete" ,"EnableIntersectRange" ,"oncompletetarget", gameObject));
	}
	
	public void EnableIntersectRange(){
		intersectRange.SetActive(true);
	}
	
	public void DisableIntersectRange(){
		intersectRange.SetActive(false);
	}
	
	public void ZoomOut(){
		soundEnd.SetActive(true);
		// Both reverse tweens last 0.5 s and start after half of delayValue.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", basePosition, "time", 0.5f, "delay" , delayValue * 0.5f, "easeType", iTween.EaseType.linear));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", zoomOutScale, "time", 0.5f, "delay", delayValue * 0.5f, "easeType", iTween.EaseType.linear, "oncomplete" ,"Goto_EndPosition" ,"oncompletetarget", gameObject));
	}
	
	public void Goto_EndPosition()
	{
		iTween.MoveBy(this.gameObject, iTween.Hash("y",-3.0f, "time", 1.3f , "delay", 0.5f));	
	}
	
	/// <summary>
	/// GameController divides each sticker's success size by this value to get the sticker's scale
	/// under the doll.
	/// </summary>
	public Vector3 GetZoomInScale(){
		return zoomInScale;
	}
}
