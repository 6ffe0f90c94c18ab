/*
 * Banner whose label text is set from a localization key through SetTitle.
 */
using UnityEngine;

public class TopBanner : MonoBehaviour {

	public UILabel labelTitle;


	public void SetTitle(string stringKey)
	{
		labelTitle.text = PritevioPlatform.GetLocalizeManager().ReturnId(stringKey);
    }

	// Use this for initialization
	void Start () {
		
	}
}
