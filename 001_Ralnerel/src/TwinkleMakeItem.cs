/*
 * Makes items twinkle to draw the child's eye: TwinkleStart hides and shows the renderers of
 * twinkleItems (and their children) every twinkleInterval seconds; TwinkleStop ends it with the
 * items shown.
 */
using UnityEngine;

public class TwinkleMakeItem : MonoBehaviour {
	public GameObject[] twinkleItems;
	public float twinkleInterval = 0.25f;

	bool isVisible = true;

	public void TwinkleStart(){
		if(!IsInvoking("Twinkle"))
			InvokeRepeating("Twinkle", twinkleInterval, twinkleInterval);
	}

	public void TwinkleStop(){
		CancelInvoke("Twinkle");
		SetVisible(true);
	}

	void Twinkle(){
		SetVisible(!isVisible);
	}

	void SetVisible(bool visible){
		isVisible = visible;
		for(int i = 0; i < twinkleItems.Length; i++){
			if(twinkleItems[i] == null)
				continue;
			Renderer[] renderers = twinkleItems[i].GetComponentsInChildren<Renderer>(true);
			for(int j = 0; j < renderers.Length; j++)
				renderers[j].enabled = visible;
		}
	}
}
