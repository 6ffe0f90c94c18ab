/*
 * Each frame, shrinks a UILabel's font in proportion when its width exceeds maxWidth. A maxWidth
 * of zero disables the check.
 */
using UnityEngine;
using System.Collections;

public class LabelMaxWidthComponent : MonoBehaviour {
	private UILabel label;
	public int maxWidth;
	public int defaultFontSize;

	void Awake () {
		label = GetComponent<UILabel> ();
		if(label == null){
			return;
		}
	}

	void OnEnable () {
		if(label == null){
			return;
		}
		label.fontSize = defaultFontSize;
		if(maxWidth != 0){
			StartCoroutine("CheckLabelWidth");
		}
	}

	IEnumerator CheckLabelWidth() {
		while(true){
			if(label.width > maxWidth){
				// Scales from the default size, e.g. maxWidth 200, width 250 and size 30 give rate
				// 0.8 and size 24.
				float rate = (float)maxWidth / (float)label.width;
				label.fontSize = (int)(defaultFontSize * rate);
			}
			yield return null;
		}
	}
}
