/*
 * One row of the wrapped word or sentence list: it stores its row index and passes the step data
 * to each of its boxes, and box i shows entry i of that step.
 */
using UnityEngine;

public class LearningReportVocaViewComponent : MonoBehaviour {
	public bool typeDummy;
	public ReportVocaBoxComponent[] reportVocaBoxComponentBundle;
	public int index;

	public GameObject sampleTagRibonGob;

	public void SetData(ReportStepData data, int mIndex, bool typeVoca) {
		index = mIndex;

		for (int i=0; i<reportVocaBoxComponentBundle.Length; i++) {
			reportVocaBoxComponentBundle [i].RefreshData (data, i, typeVoca);
		}
	}
}
