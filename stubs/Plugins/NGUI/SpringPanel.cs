// Stand-in for the NGUI spring panel (not the original): eases a panel's position to a target while enabled, keeping the clip region in place.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Awake()
	{
		// Until a target is given the panel stays where it is.
		target = transform.localPosition;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.0001f;
		if (done)
		{
			after = target;
		}
		Vector3 delta = after - before;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.clipOffset -= new Vector2(delta.x, delta.y);
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null)
			{
				onFinished();
			}
		}
	}
}
