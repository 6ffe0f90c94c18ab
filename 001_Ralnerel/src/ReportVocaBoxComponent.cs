/*
 * One box for a single word or sentence of a step. RefreshData takes entry index from the step's
 * word or sentence list and colours the box by whether the matching episode is complete. A click
 * opens the target-step popup with the same step, type and text.
 */
using UnityEngine;

public class ReportVocaBoxComponent : MonoBehaviour {
	public UISprite bg;
	public UILabel vocaText;
	public UILabel stepTitle;
	public UILabel titleNumber;
	public bool bComplete;

	public bool typeBoolValue;

	public ReportStepData rSd;

	public void RefreshData(ReportStepData data, int index, bool typeVoca) {
		rSd = data;
		bComplete = false;
		typeBoolValue = false;
		typeBoolValue = typeVoca;

		titleNumber.text = data.level + " - " + data.stepNum.ToString ();
		stepTitle.text = data.stepTitle;


		if (typeVoca) {
			// index picks both the list entry and the completion flag, so both lists need at least
			// index + 1 entries.
			vocaText.text = data.vocaList [index];
		} else {
			vocaText.text = data.sentenceList [index];
		}


		if (data.episdoeCompleteBundle [index]) {
			TransformStateOnComplete (data.level);
		} else {
			TransformStateNotComplete ();
		}
	}

	// 각 이벤트 함수들.
	private void TransformStateOnComplete(string level) {
		// A completed box uses the level colour as background with white text, and the other case
		// below uses a white background with normal text colour.
		bComplete = true;
		bg.color					= OBBEVOColor.arrLevel [int.Parse (level)];
		titleNumber.color			= OBBEVOColor.white;
		stepTitle.color				= OBBEVOColor.white;
		vocaText.color				= OBBEVOColor.white;
	}
	
	private void TransformStateNotComplete() {
		bComplete = false;
		bg.color 					= OBBEVOColor.white;
		titleNumber.color 			= OBBEVOColor.normalColor;
		stepTitle.color 			= OBBEVOColor.normalColor;
		vocaText.color 				= OBBEVOColor.normalColor;
	}

	/// <summary>
	/// The popup is shown first, then fetched by the same key and filled through Refresh with the
	/// stored step, the type and the current text.
	/// </summary>
	public void OnClick() {
		//팝업 호출.
		PritevioPlatform.GetPopupManager().PopupShowEvent("Popup_TargetStepPage");
		//팝업 요소 전달.
		PopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_TargetStepPage");

		((PopupTargetStepPage)popup).Refresh(rSd, typeBoolValue, vocaText.text);
	}
}
