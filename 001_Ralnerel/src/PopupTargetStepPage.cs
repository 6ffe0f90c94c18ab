/*
 * Popup for one report step. Refresh stores the step's id and level and shows its number, title,
 * thumbnail and the chosen word or sentence in the level colour. OnClickButton opens that step's
 * info page when the service check allows the level, and otherwise switches to the coming-soon
 * popup. Refresh must run before the button is pressed, because the click parses dataLevel.
 */
using UnityEngine;

public class PopupTargetStepPage : PopupComponent {
	public UILabel titleNumber;
	public UILabel stepTitle;
	public UISprite buttonBg;
	public UILabel mainTitleTextTop;
	public UILabel mainTitleTextBottom;

	public UITexture texture;
	public string stepId;
	public string dataLevel;

	/// <summary>
	/// Hiding the popup destroys the thumbnail texture and unloads unused assets. With no texture
	/// it returns early.
	/// </summary>
	void OnDisable() { 
		if (texture.mainTexture == null) {
			return;
		}

		DestroyImmediate(texture.mainTexture);
		Resources.UnloadUnusedAssets();
	}

	public override void ShowPopup() {
		TapjoyLog.PageView ("Popup/Step Objective");
		base.ShowPopup ();
		ObbevoSoundPlayer.PlaySoundEff ("06_event_popup");
	}
	
	public override void ClosePopup() {
		base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff ("04_event_back");
	}

	public void Refresh(ReportStepData data, bool typeWord, string targetTitleData) {
		stepId = string.Empty;
		stepId = data.stepId;
		dataLevel = string.Empty;
		dataLevel = data.level;
		// Level is a numeric string: it is shown as 'level - stepNum', e.g. '2 - 5', and parsed to
		// index the level colours. A non-numeric level makes int.Parse throw.
		titleNumber.text = data.level + " - " + data.stepNum.ToString();
		stepTitle.text = data.stepTitle;
		buttonBg.color = OBBEVOColor.arrLevel [int.Parse (data.level)];
		titleNumber.color = OBBEVOColor.arrLevel [int.Parse (data.level)];

		//텍스쳐 리셋 절차.
		texture.mainTexture = TextureConverter.ThumbNailImageSet (texture, data.stepId); 

		// The two branches differ only in the localized heading key. The bottom line shows the
		// word or sentence passed in.
		if (typeWord) {
			mainTitleTextTop.text = PritevioPlatform.GetLocalizeManager().ReturnId ("Pop_word_ep");
			mainTitleTextBottom.text = targetTitleData;
			mainTitleTextBottom.color = OBBEVOColor.arrLevel [int.Parse (data.level)];
		} else {
			mainTitleTextTop.text = PritevioPlatform.GetLocalizeManager().ReturnId ("Pop_sentence_ep");
			mainTitleTextBottom.text = targetTitleData;
			mainTitleTextBottom.color = OBBEVOColor.arrLevel [int.Parse (data.level)];
		}
	}

	public void OnClickButton() {
		ObbevoSoundPlayer.PlaySoundEff ("01_Button_touch_01");
		int levelInt = int.Parse (dataLevel);
		//서비스 허용 여부 확인 :: 서비스 하면 true 아니면 false
		bool isServiceEnable = OBBEVOServiceClient.IsServiceEnableContent (levelInt);

		if (isServiceEnable) {
			// The current page modal closes and the header switches before the step info page for
			// this level and step is called.
			PageModalController.CloseCurrentPageModal ();
			Linker.headerController.ChangeToParentButton ();
			PritevioPlatform.GetPageSelector ().CallStepInfo (levelInt, stepId);
			ClosePopup ();
		} else {	//coming soon 팝업 소환.
			ClosePopup();
			PopupCommingSoon popup = (PopupCommingSoon)(PritevioPlatform.GetPopupManager ().PickIndexKeyPopup ("PopupCommingSoon"));
			// The coming-soon popup is set up and shown only if it isn't already visible.
			if(!popup.gameObject.activeSelf) {
				popup.SetObj(levelInt);
				PritevioPlatform.GetPopupManager ().PopupShowEvent ("PopupCommingSoon");
			}
		}
	}
}
