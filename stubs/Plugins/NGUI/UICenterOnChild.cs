// Stand-in for the NGUI center-on-child script (not the original): springs the scroll view so that a child of this object sits at the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;

	GameObject mCenteredObject;

	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	void Start()
	{
		Recenter();
	}

	/// <summary>Centres on the active child nearest to the panel's centre.</summary>
	public void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null)
		{
			return;
		}
		Vector3 center = panel.transform.TransformPoint(panel.ClipCenter());
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy)
			{
				continue;
			}
			float distance = (child.position - center).sqrMagnitude;
			if (distance < best)
			{
				best = distance;
				closest = child;
			}
		}
		if (closest != null)
		{
			CenterOn(closest);
		}
	}

	/// <summary>Starts the spring that brings target to the panel's centre, and reports the new centred object.</summary>
	public void CenterOn(Transform target)
	{
		if (target == null)
		{
			return;
		}
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null)
		{
			return;
		}
		Transform panelTrans = panel.transform;
		Vector3 local = panelTrans.InverseTransformPoint(target.position);
		Vector3 offset = local - panel.ClipCenter();
		UIScrollView view = panel.GetComponent<UIScrollView>();
		if (view != null)
		{
			if (view.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			else offset.x = 0f;
		}
		offset.z = 0f;
		SpringPanel spring = panel.GetComponent<SpringPanel>();
		if (spring == null)
		{
			spring = panel.gameObject.AddComponent<SpringPanel>();
		}
		spring.target = panelTrans.localPosition - offset;
		spring.strength = springStrength;
		spring.onFinished = onFinished;
		spring.enabled = true;
		mCenteredObject = target.gameObject;
		if (onCenter != null)
		{
			onCenter(mCenteredObject);
		}
	}
}
