// Stand-in for the NGUI alpha tween (not the original): fades the widget or panel on its object from one alpha to another.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	/// <summary>The alpha of the object's widget or panel (else of the first widget below it).</summary>
	public float value
	{
		get
		{
			UIWidget widget = Widget();
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null && GetComponent<UIWidget>() == null) return panel.alpha;
			return widget != null ? widget.alpha : 1f;
		}
		set
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null) panel.alpha = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget == null && panel == null) widget = Widget();
			if (widget != null) widget.alpha = value;
		}
	}

	UIWidget Widget()
	{
		UIWidget widget = GetComponent<UIWidget>();
		return widget != null ? widget : GetComponentInChildren<UIWidget>();
	}

	protected override void Sample(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		tween.FinishIfInstant();
		return tween;
	}
}
