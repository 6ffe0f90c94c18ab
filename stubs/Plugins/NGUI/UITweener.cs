// Stand-in for the NGUI tweener base (not the original): plays a tween from 0 to 1 over duration while enabled, once, looping or ping-ponging.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Style style = Style.Once;
	public float duration = 1f;

	float mFactor;
	float mDirection = 1f;

	void OnEnable()
	{
		if (style == Style.Once && mFactor >= 1f)
		{
			// A finished tween that is switched on again plays again.
			mFactor = 0f;
		}
	}

	void Update()
	{
		float step = duration > 0f ? RealTime.deltaTime / duration : 1f;
		mFactor += step * mDirection;
		bool finished = false;
		if (style == Style.Loop && mFactor > 1f)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			mDirection = -mDirection;
		}
		else if (style == Style.Once && mFactor >= 1f)
		{
			mFactor = 1f;
			finished = true;
		}
		Sample(mFactor);
		if (finished)
		{
			enabled = false;
		}
	}

	/// <summary>Starts the tween on the object over duration, from its first frame; a zero duration jumps to the end.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.style = Style.Once;
		tween.duration = duration;
		tween.mFactor = 0f;
		tween.mDirection = 1f;
		tween.enabled = true;
		return tween;
	}

	/// <summary>Ends the tween at once when its duration is zero.</summary>
	protected void FinishIfInstant()
	{
		if (duration <= 0f)
		{
			mFactor = 1f;
			Sample(1f);
			enabled = false;
		}
	}

	protected abstract void Sample(float factor);
}
