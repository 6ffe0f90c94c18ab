/*
 * Holds one report step's data (level, step, counts, episode arrays, word and sentence lists) plus
 * TabTypeName for two report tabs.
 */
using System.Collections.Generic;

public struct ReportStepData{
	public string level;
	public int stepNum;
	public string stepId;
	public string stepTitle;

	public int completeVocaCount;
	public int completeSentenceCount;
	public bool[] episdoeCompleteBundle;
	public string[] episdoeIdBundle;

	public List<string> vocaList;
	public List<string> sentenceList;
	public string rpt_song;
	public string rpt_phonics;
}

public enum TabTypeName{
	reportMainTab,
	learningReportTab
};
