/*
 * Fills the sentence page of the learning report for one level: header colours, the total sentence
 * count and the completed count, then hands the level to the wrap-content list. After each
 * refresh, and whenever the object is enabled, a coroutine waits 0.01 seconds and then re-sorts
 * the wrapped items and resets the scroll view.
 */
using UnityEngine;
using System.Collections;


public class LearningReportSentence : MonoBehaviour {
	public RptReportWrapContentComponent rptReportWrapContentComponent;
	
	public UIScrollView scroll;
	public UIWrapContent wrap;
	public UISprite levelTextBg;
	public UISprite icon;
	public UILabel levelText;
	public UILabel totalVocaCountText;
	public UILabel currentCompleteVocaCountSmall;
	public UILabel currentCompleteVocaCountBig;

	void OnEnable() {
		StartCoroutine("RePositioncoroutine");
	}

	void Start () {
	}

	/// <summary>
	/// StartCoroutine needs an active object, so RefreshData starts this only while active, and
	/// OnEnable covers the case where the page was refreshed while hidden.
	/// </summary>
	private IEnumerator RePositioncoroutine() {
		yield return new WaitForSeconds(0.01f);
		wrap.SortAlphabetically();
		scroll.ResetPosition();
	}

	public void RefreshData(int level) {
		SetViewData (level);
		rptReportWrapContentComponent.RefreshData(level);
		if (gameObject.activeSelf) {
			StartCoroutine("RePositioncoroutine");
		}
	}

	void SetViewData(int level) {
		
		// The localization key is 'level' plus the number, so level 2 reads 'level2'. The same
		// number indexes OBBEVOColor.arrLevel and must be within that array.
		levelText.text = PritevioPlatform.GetLocalizeManager().ReturnId("level" + level.ToString());
		icon.color = OBBEVOColor.arrLevel [level];
		levelTextBg.color = OBBEVOColor.arrLevel [level];

		int totalSentenceCount = PritevioPlatform.GetTableData().GetEpisodeDataController().totalSentenceCount;
		totalVocaCountText.text = totalSentenceCount.ToString();

		// The returned list is discarded. The call is made only for its effect on the report
		// manager, before completeSentenceCount is read below, so keep this order.
		PritevioPlatform.GetReportManager ().GetReportStepDataListTargetLevel (level);

		string vocaCount = PritevioPlatform.GetReportManager ().completeSentenceCount.ToString ();
		currentCompleteVocaCountSmall.text = vocaCount;

		// The localized template holds a [p0] placeholder that takes the completed count, e.g.
		// '[p0] sentences' with 12 becomes '12 sentences'.
		string sentence_number = PritevioPlatform.GetLocalizeManager().ReturnId ("sentence_number");
		currentCompleteVocaCountBig.text = sentence_number;
		currentCompleteVocaCountBig.text = currentCompleteVocaCountBig.text.Replace("[p0]", vocaCount);
		
		currentCompleteVocaCountSmall.color = OBBEVOColor.arrLevel [level];
		currentCompleteVocaCountBig.color = OBBEVOColor.arrLevel [level];
	}
	
}
