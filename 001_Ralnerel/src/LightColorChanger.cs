/*
 * Fades a light's colour toward changeColor over duration seconds in FixedUpdate. ReturnStart
 * resets t and targets the colour recorded at Start.
 */
using UnityEngine;

public class LightColorChanger : MonoBehaviour {

	public Light targetLight;
	public float duration;
	public Color changeColor;
	public bool bAutoPlay;
	private Color curColor;
	private Color startColor;
	private bool bActionStart;
	private float t;

	// Use this for initialization
	void Start () {
		if (targetLight == null)
			targetLight = gameObject.light;
		curColor = targetLight.color;
		startColor = curColor;
		if (bAutoPlay)
			ActionStart ();
	}
	
	void FixedUpdate () {
		if (!bActionStart)
			return;
	   
		targetLight.color = Color.Lerp (curColor, changeColor, t);
		t += Time.deltaTime/duration;

		// Lerp clamps t, so the colours match exactly once t reaches 1, and the fade stops there.
		if (targetLight.color == changeColor)
			bActionStart = false;
	}

	void ActionStart()
	{
		bActionStart = true;
	}

	void ReturnStart()
	{
		t = 0;
		curColor = targetLight.color;
		changeColor = startColor;
		bActionStart = true;
	}
}
