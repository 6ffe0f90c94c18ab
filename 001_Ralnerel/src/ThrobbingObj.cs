/*
 * Plays a four-step scale pulse through chained iTween callbacks: shrink by ThrobRate, grow past
 * the base by ThrobRate, shrink by half ThrobRate, then return. Each step takes a quarter of
 * ThrobTime. With ThrobRate 0.1, ThrobTime 0.4 and scale 1, it goes 0.9, 1.1, 0.95, 1.0 at 0.1 s
 * each.
 */
using UnityEngine;

public class ThrobbingObj : MonoBehaviour {
	public float ThrobRate = 0.1f;
	public float ThrobTime = 0.4f;
	private Vector3 StartScale = Vector3.one;
	private bool IsThrobbing = false;
	
	void Start () {
	
	}
	public void Throbbing()
	{
		iTween.Stop(gameObject);
		// If a pulse is still running, the current scale is mid-animation. Restoring the saved
		// base before capturing it again keeps each retrigger from drifting the base.
		if (IsThrobbing)
			transform.localScale = StartScale;
		StartScale = transform.localScale;
		IsThrobbing = true;
		iTween.ScaleTo(gameObject,iTween.Hash("scale",StartScale - StartScale * ThrobRate,"time",ThrobTime*0.25f, "oncomplete", "MaxScale", "oncompletetarget" , gameObject));
	}
	void MaxScale()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",StartScale + StartScale * ThrobRate,"time",ThrobTime*0.25f, "oncomplete", "DownScale", "oncompletetarget" , gameObject));

	}
	void DownScale()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",StartScale - StartScale * ThrobRate * 0.5f,"time",ThrobTime*0.25f, "oncomplete", "BaseScale", "oncompletetarget" , gameObject));
	}
	void BaseScale()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",StartScale,"time",ThrobTime*0.25f, "oncomplete", "EndThrob", "oncompletetarget" , gameObject));
	}
	private void EndThrob()
	{
		IsThrobbing = false;
	}
}
