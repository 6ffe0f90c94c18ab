/*
 * Chooses the UILabel overflow mode from the app's current language each time the object is
 * enabled.
 */
using UnityEngine;
using Ralnerel;

public class LabelSpacingComponent : MonoBehaviour {
	private UILabel label;
	string[] spacinglangs = {"th"};
	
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
		string lang = RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
		bool islang = false;
		for(int i = 0; i < spacinglangs.Length; i++){
			if(lang.Equals(spacinglangs[i])){
				islang = true;
				break;
			}
		}
		// Listed languages let the label grow in height, and all others shrink the text to fit.
		if(islang){
			label.overflowMethod = UILabel.Overflow.ResizeHeight;
		}else{
			label.overflowMethod = UILabel.Overflow.ShrinkContent;
		}
	}
}
