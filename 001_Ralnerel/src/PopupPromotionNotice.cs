/*
 * Shows a small notice banner that leads to the full promotion popup. Setup stores the notice row
 * and looks up its app's more-apps entry. Open shows the banner with the close button hidden until
 * the image is ready, taking the image from the shared pool or downloading it. Tapping the banner
 * sets up PopupPromotion by promotion id when the notice has one, or by app otherwise, then opens
 * it and logs a badge event.
 */
using UnityEngine;
using Ralnerel;
using System.Collections;

public class PopupPromotionNotice : MonoBehaviour, RALNERELPromotion
{
	[SerializeField]
	public UITexture noticeTexture;

	[SerializeField]
	public GameObject closeBtn;

	MoreAppsData moreAppsData;

	PromotionNoticeData promotionNoticeData;

	string url;

	string imgId;

	public void Open ()
	{	
		// Open does nothing until Setup has supplied a notice row.
		if (promotionNoticeData == null) {
			return;
		}

		gameObject.SetActive (true);
		ObbevoSoundPlayer.PlaySoundEff ("06_event_popup");
		// Hides the close button so the banner can't be dismissed before its image appears or is
		// known to be absent.
		closeBtn.SetActive (false);

		url = promotionNoticeData.imageUrl;
		imgId = promotionNoticeData.imgId;
		CheckImagePool ();
	}

	public void Close ()
	{
		ObbevoSoundPlayer.PlaySoundEff ("04_event_back");
		gameObject.SetActive (false);
	}

	public void Setup (PromotionNoticeData _promotionNoticeData, bool _isCheckBox = false)
	{
		promotionNoticeData = _promotionNoticeData;
		// The looked-up entry supplies the app that the tap opens and the id for the badge log.
		moreAppsData = MoreAppsDataController.GetMoreAppsData (promotionNoticeData.appId);
	}

	public void OnClickNotice ()
	{
		ObbevoSoundPlayer.PlaySoundEff ("06_event_popup");

		if (string.IsNullOrEmpty (promotionNoticeData.promotionId)) {
			// In both branches the popup is set up without its opt-out checkbox.
			PromotionController.instance.popupPromotion.Setup (moreAppsData, false);
		} else {
            PromotionController.instance.popupPromotion.Setup(promotionNoticeData.promotionId, false);
		}

		PromotionController.instance.popupPromotion.Open ();

		OBBEVOLogEvent ();
	}

	public void OnClickCloseButton ()
	{
		// Records the dismissal on the shared promotion-notice state before hiding the banner.
		PritevioPlatform.GetCheckOpenPromotionNotice ().isClose = true;
		Close ();
	}

	void OBBEVOLogEvent ()
	{		
		// Only the four known app ids log a badge event.
		switch (moreAppsData.moreapps_id) {
		case "1000000001":
			GASendLog.SendEvent (GATYPE.EVENT.LABEL.badge_obbevo, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
			break;
		case "1000000003":
			GASendLog.SendEvent (GATYPE.EVENT.LABEL.badge_lwd1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
			break;
		case "1000000004":
			GASendLog.SendEvent (GATYPE.EVENT.LABEL.badge_lwd2, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
			break;
		case "1000000005":
			GASendLog.SendEvent (GATYPE.EVENT.LABEL.badge_lwd3, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false);
			break;
		}
	}

	void CheckImagePool ()
	{
		if (string.IsNullOrEmpty (promotionNoticeData.imgId)) {
			// With no image to wait for, the close button is shown at once.
			closeBtn.SetActive (true);
			return;
		}

		noticeTexture.mainTexture = Ralnerel.Util.ImageObjectPool.Get (promotionNoticeData.imgId);
		if (noticeTexture.mainTexture == null) {			
			StartCoroutine ("WebImageLoad");
		} else {
			closeBtn.SetActive (true);
		}

	}

	/// <summary>
	/// On success, caches the texture under imgId and reveals the close button; on error, closes
	/// the banner instead.
	/// </summary>
	IEnumerator WebImageLoad ()
	{		

		Texture2D mTex = null;
		WWW www = new WWW (url);
		yield return www;

		if (string.IsNullOrEmpty (www.error) == true) {						
			mTex = www.texture;
		}

		if (mTex != null) {
			noticeTexture.mainTexture = mTex;
			if (www.error == null) {
				Ralnerel.Util.ImageObjectPool.Add (imgId, noticeTexture.mainTexture as Texture2D);
				closeBtn.SetActive (true);
			}
		}

		if (string.IsNullOrEmpty (www.error) == false) {
			Debug.Log ("Not Found ServerImage");
			Close ();
		}

		// avoid memory leaks!
		www.Dispose ();

	}

}
