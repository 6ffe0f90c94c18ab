/*
 * Shows one AverageData record: its progress rate fills both a circular sprite and a progress bar,
 * and four labels show the top, middle, bottom and date strings. ResetView(AverageData) stores the
 * record and passes through ResetView to RefreshView, so a record must be set before any refresh
 * runs.
 */
using UnityEngine;

public class AverageView : ReportViewSystem {
	public UISprite CircleProgress;
	public UIProgressBar progressBar;

	public UILabel labelTop;
	public UILabel labelMid;
	public UILabel labelBot;
	public UILabel labelDate;

	public AverageData averageData;

	/// <summary>
	/// Entry point for new data; the parameterless overrides reuse whichever record was stored
	/// last.
	/// </summary>
	public void ResetView (AverageData aveData) {
		averageData = aveData;
		ResetView ();
	}
	public override void ResetView () {
		RefreshView ();
	}

	/// <summary>
	/// Each widget is optional, and a null one is skipped. A null or empty string blanks its label
	/// instead of leaving old text. The date goes through the platform's English date format.
	/// </summary>
	public override void RefreshView () {
		if (CircleProgress != null) {
			CircleProgress.fillAmount = averageData.progressRate;
		}

		if (progressBar != null) {
			progressBar.value = averageData.progressRate;
		}

		if (labelTop != null) {
			if (string.IsNullOrEmpty (averageData.strTop)) {
				labelTop.text = string.Empty;
			} else {
				labelTop.text = averageData.strTop;
			}
		}

		if (labelMid != null) {
			if (string.IsNullOrEmpty (averageData.strMid)) {
				labelMid.text = string.Empty;
			} else {
				labelMid.text = averageData.strMid;
			}
		}

		if (labelBot != null) {
			if (string.IsNullOrEmpty (averageData.strBot)) {
				labelBot.text = string.Empty;
			} else {
				labelBot.text = averageData.strBot;
			}
		}
		if (labelDate != null) {
			if (string.IsNullOrEmpty (averageData.date)) {
				labelDate.text = string.Empty;
			} else {
				labelDate.text = PritevioPlatform.GetAppManager().GetPlatformDateTime().ConvertDateTimeToEnglishFormat(averageData.date);
			}
		}
	}

	void Start() {
	}
}
