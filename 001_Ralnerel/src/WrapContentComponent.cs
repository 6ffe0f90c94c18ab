/*
 * Drives an endless UIWrapContent list of episode clear records. RefreshData loads the valid
 * records from the report manager, shows as many preset boxes as there are records, sets the wrap
 * index range and attaches ChangeNumber, which fills each item as the list wraps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WrapContentComponent : MonoBehaviour {
	
	public EpisodeClearData[] episodeClearDataArray;
	
	public GameObject[] showContentBoxBundle;
	
	public UIWrapContent endlessContent;
	public UIScrollView scrollView;
	
	List<EpisodeClearData> validEpisodeClearDataList = new List<EpisodeClearData>();
	int wrindex;
	int reindex;

	public void RefreshData() {
		if(validEpisodeClearDataList != null) {
			validEpisodeClearDataList = null;
		}
		endlessContent = GetComponent<UIWrapContent>();
		// The item callback is detached while the list and index range are replaced, and attached
		// again at the end.
		endlessContent.onInitializeItem = null;
		for(int i = 0;i < showContentBoxBundle.Length;i++) {
			showContentBoxBundle[i].SetActive(false);
		}
		validEpisodeClearDataList = PritevioPlatform.GetReportManager().GetVaildEpisodeClearDataBundle();
		
		// Boxes beyond the record count stay hidden; records beyond the box count get no box of
		// their own.
		for(int i = 0;i < validEpisodeClearDataList.Count;i++) {
			if(i < showContentBoxBundle.Length) {
				showContentBoxBundle[i].SetActive(true);
			}
		}
		endlessContent.minIndex = 0;

		// maxIndex is the last record index, except that a single record gives 1 instead of 0;
		// e.g. 5 records give 4 and 1 record gives 1.
		if(validEpisodeClearDataList.Count - 1 == 0) {
			endlessContent.maxIndex = 1;
		}else {
			endlessContent.maxIndex = validEpisodeClearDataList.Count - 1;
		}
		endlessContent.onInitializeItem = ChangeNumber;
                StartCoroutine("RepositionCoroutine");
	}

	public void Reposition() {
		StartCoroutine("RepositionCoroutine");
	}

	IEnumerator RepositionCoroutine() {
		yield return new WaitForSeconds(0.01f);
		endlessContent.SortAlphabetically();
		scrollView.ResetPosition();
	}

	#region ITEM CODE
	public void ChangeNumber(GameObject go, int wrap, int real) {
		wrindex = wrap;
		reindex = real;
		// A negative real index leaves the item unchanged, and so does an index past the last
		// record, such as index 1 with one record.
		if(real < 0) {
			
			Debug.Log("don't move scroll");
			return;

		}else if(real >= validEpisodeClearDataList.Count) {
			
			
		}else{
			
			// Fills the item's ReportCard with the record at the real index.
			go.GetComponent<ReportCard>().SetData(validEpisodeClearDataList[reindex],reindex);
			

		}

	}
	
	#endregion
}
