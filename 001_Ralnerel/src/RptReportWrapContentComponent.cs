/*
 * Feeds an NGUI UIWrapContent with the report steps of one level. RefreshData sets the index range
 * and step array, then installs ChangeNumber as the item callback, which fills each recycled row
 * with the step at its real index. A coroutine started on enable, on Reposition and after a
 * refresh while active waits 0.01 seconds, then re-sorts items and resets the scroll view.
 */
using UnityEngine;
using System.Collections;

public class RptReportWrapContentComponent : MonoBehaviour {
	public bool typeVoca;
	public ReportStepData[] reportStepDataArray;
	public UIWrapContent endlessContent;
	public UIScrollView scrollView;
	int wrindex;
	int reindex;

	void OnEnable() {
		StartCoroutine("RePositioncoroutine");
	}

	public void RefreshData(int level) {
		endlessContent = GetComponent<UIWrapContent>();
		// The callback is detached before the range and array change and attached again after
		// them.
		endlessContent.onInitializeItem = null;

		endlessContent.minIndex = 0;
		// With exactly one step at the level, maxIndex is set to 1 rather than 0. Otherwise the
		// range ends at the phonics list count minus one, e.g. 8 entries give maxIndex 7.
		if (PritevioPlatform.GetReportManager ().GetReportStepDataListTargetLevel (level).Count-1 == 0) {
			endlessContent.maxIndex = 1;
		} else {
			endlessContent.maxIndex = PritevioPlatform.GetReportManager ().GetReportStepDataListTargetLevelAndPhonics (level).Count-1;
		}
		reportStepDataArray = PritevioPlatform.GetReportManager ().GetReportStepDataListTargetLevel (level).ToArray();

		endlessContent.onInitializeItem = ChangeNumber;

		if (gameObject.activeInHierarchy) {
			StartCoroutine("RePositioncoroutine");
		}
	}

	public void Reposition() {
		StartCoroutine("RePositioncoroutine");
	}

	private IEnumerator RePositioncoroutine() {
		yield return new WaitForSeconds(0.01f);
		endlessContent.SortAlphabetically ();
		scrollView.ResetPosition ();
	}

	public void ChangeNumber(GameObject go, int wrap, int real) {
		wrindex = wrap;
		reindex = real;
		
		// Negative real indices and indices past the array are ignored. A row flagged typeDummy is
		// never filled.
		if (real < 0) {	//-1 처럼 겹치는 경우 방지 : 날라다님.
			Debug.Log("don't move scroll");
		} else if (real < reportStepDataArray.Length) {
			LearningReportVocaViewComponent getComponent = go.GetComponent<LearningReportVocaViewComponent> ();
			if(!getComponent.typeDummy){
				go.GetComponent<LearningReportVocaViewComponent> ().SetData (reportStepDataArray [reindex], reindex, typeVoca);
			}
		}
	}
	
}
