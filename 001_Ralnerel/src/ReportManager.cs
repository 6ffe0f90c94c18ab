/*
 * Builds the data behind the learning report screens for the currently selected profile. This
 * covers per-step summaries taken from the sequence, step and episode tables, recent episode clear
 * history, and play-time, play-count and ranking statistics. Results received per profile id are
 * cached in dictionaries through the Set methods, and guests or profiles without data get
 * generated sample data instead. ReportDataUpdate rebuilds the step list and writes marker strings
 * to PlayerPrefs under profile-prefixed keys. The IsNew methods compare the current statistics
 * with values stored by the SaveLast methods to decide whether something counts as new.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ReportManager : MonoBehaviour
{
    //----- private 멤버필드 -----
    private ReportController reportController;
    /// <summary>
    /// Scratch buffer refilled by every SetupGuestMemberSampleReportData call. Callers copy it
    /// right after each call, because the next call replaces it.
    /// </summary>
    private EpisodeClearData[] sampleEpisodeClearDataArr;
    /// <summary>
    /// Clear history keyed by profile id, one array per profile. SetEpisodeClearHistoryData
    /// replaces a profile's array as a whole.
    /// </summary>
    private Dictionary<string, EpisodeClearData[]> dictionaryClearHistory = new Dictionary<string, EpisodeClearData[]>();

    //----- public 멤버필드 -----
    public int completeVocaCount;   // 스텝 학습에서 단어 클리어
    public int completeSentenceCount;   // 스텝 학습에서 문장 클리어
    /// <summary>
    /// Counts every episode of every step that is not skipped, across all levels. It is reset at
    /// the start of each SetupLearningReport.
    /// </summary>
    public float totalEpisodeCount;

    /// <summary>
    /// These are out targets for int.TryParse, which sets them to 0 when parsing fails, so a
    /// missing or non-numeric count adds nothing.
    /// </summary>
    int resultV;
    int resultS;
    /// <summary>
    /// Number of episodes marked complete during the last SetupLearningReport.
    /// UpdateLearningReportData compares it with the count saved in PlayerPrefs.
    /// </summary>
    int totalCompleteEpisodeCount;

    /// <summary>
    /// Set to true by GetVaildEpisodeClearDataBundle when a signed-in profile has no clear inside
    /// the window and sample entries were returned in its place.
    /// </summary>
    public bool NoReportClear { get; set; }

    // report 컨트롤러를 저장함.
    void Awake()
    {
        // GetComponentInChildren searches this object and then its children; the field stays null
        // if no ReportController is found.
        reportController = GetComponentInChildren<ReportController>();
    }

    //UI를 만드는 ReportController 리턴
    public ReportController GetReportController()
    {
        return reportController;
    }

    //전체 리스트
    public List<ReportStepData> GetReportStepDataList()
    {
        // Returns the live list, not a copy, so holders see it cleared and refilled by the next
        // SetupLearningReport.
        return reportStepDataList;
    }

    //레벨 1,2 나누기
    public List<ReportStepData> GetReportStepDataListTargetLevel(int level)
    {
        // The counters are reset and re-summed on every call, so these public fields reflect only
        // the most recently queried level. For example, two level-1 steps with 3 and 5 words give
        // completeVocaCount 8.
        completeVocaCount = 0;
        completeSentenceCount = 0;

        List<ReportStepData> reportStepDataListTargetLevel = new List<ReportStepData>();

        foreach (ReportStepData reportStepData in this.reportStepDataList)
        {
            // Levels are stored as strings, so the comparison uses level.ToString(); level 2
            // matches "2" but not "02".
            if (reportStepData.level == level.ToString())
            {
                reportStepDataListTargetLevel.Add(reportStepData);

                completeVocaCount += reportStepData.completeVocaCount;
                completeSentenceCount += reportStepData.completeSentenceCount;
            }
        }

        return reportStepDataListTargetLevel;
    }

    //파닉스 단계의 title 추출
    public List<ReportStepData> GetReportStepDataListTargetLevelAndPhonics(int level)
    {
        List<ReportStepData> reportStepDataListTargetLevel = new List<ReportStepData>();

        foreach (ReportStepData reportStepData in this.reportStepDataList)
        {
            // Only steps that received a non-empty rpt_phonics from at least one of their episodes
            // are returned.
            if (reportStepData.level == level.ToString() && !string.IsNullOrEmpty(reportStepData.rpt_phonics))
            {
                reportStepDataListTargetLevel.Add(reportStepData);
            }
        }
        return reportStepDataListTargetLevel;
    }

    //송 단계의 title 추출
    public List<ReportStepData> GetReportStepDataListTargetLevelAndSong(int level)
    {
        List<ReportStepData> reportStepDataListTargetLevel = new List<ReportStepData>();

        foreach (ReportStepData reportStepData in this.reportStepDataList)
        {
            // Same filter as the phonics query, applied to rpt_song.
            if (reportStepData.level == level.ToString() && !string.IsNullOrEmpty(reportStepData.rpt_song))
            {
                reportStepDataListTargetLevel.Add(reportStepData);
            }
        }
        return reportStepDataListTargetLevel;
    }

    /// <summary>
    /// A null array is ignored and leaves the existing history in place. Otherwise any earlier
    /// entry is removed first, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    public void SetEpisodeClearHistoryData(EpisodeClearData[] episodeClearDataArray, string profileId)
    {
        // 프로필 아이디가 있을 경우, 삭제함.
        if (episodeClearDataArray != null)
        {
            if (this.dictionaryClearHistory.ContainsKey(profileId))
            {
                this.dictionaryClearHistory.Remove(profileId);
            }

            this.dictionaryClearHistory.Add(profileId, episodeClearDataArray);
        }
        
    }

    public List<EpisodeClearData> GetEpisodeClearDataBundle()
    {
        List<EpisodeClearData> returnData = new List<EpisodeClearData>();

        // Guests get sample entries built from sequence 0 step 0, then sequence 1 step 1. AddRange
        // follows each call because the second call overwrites the buffer.
        if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
        {
            SetupGuestMemberSampleReportData(0);
            returnData.AddRange(sampleEpisodeClearDataArr);

            SetupGuestMemberSampleReportData(1);
            returnData.AddRange(sampleEpisodeClearDataArr);

            return returnData;
        }
        else
        {
            string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

            // A profile without stored history yields an empty list, not null.
            if (this.dictionaryClearHistory.ContainsKey(profileId))
            {
                EpisodeClearData[] episodeClearDataArray;
                this.dictionaryClearHistory.TryGetValue(profileId, out episodeClearDataArray);

                returnData.AddRange(episodeClearDataArray);
            }

            return returnData;
        }
    }

    /// <summary>
    /// Works like GetEpisodeClearDataBundle, but entries for signed-in profiles are filtered by
    /// age. NoReportClear is cleared first, so it describes only this call.
    /// </summary>
    public List<EpisodeClearData> GetVaildEpisodeClearDataBundle()
    {
        List<EpisodeClearData> returnData = new List<EpisodeClearData>();
        NoReportClear = false;      
        
        if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
        {
            SetupGuestMemberSampleReportData(0);
            returnData.AddRange(sampleEpisodeClearDataArr);

            SetupGuestMemberSampleReportData(1);
            returnData.AddRange(sampleEpisodeClearDataArr);

            return returnData;
        }
        else
        {
            string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

            if (this.dictionaryClearHistory.ContainsKey(profileId))
            {
                EpisodeClearData[] episodeClearDataArray;
                this.dictionaryClearHistory.TryGetValue(profileId, out episodeClearDataArray);

                returnData.AddRange(episodeClearDataArray);
            }


            List<EpisodeClearData> forReturn = new List<EpisodeClearData>();

            foreach(var ret in returnData)
            {                
                // Keeps entries whose GetResultLastDay() is below 15: a value of 14 stays and 15
                // is dropped.
                if(ret.GetResultLastDay() < 15)
                {
                    forReturn.Add(ret);
                }
            }

            // When nothing survives the filter, including when the profile has no history at all,
            // sample entries are returned and NoReportClear is set.
            if (forReturn.Count == 0)
            {
                //모든 클리어 15일 초과
                NoReportClear = true;
                SetupGuestMemberSampleReportData(0);
                forReturn.AddRange(sampleEpisodeClearDataArr);

                SetupGuestMemberSampleReportData(1);
                forReturn.AddRange(sampleEpisodeClearDataArr);

                return forReturn;
            }
            return forReturn;
        }
    }

    /// <summary>
    /// dummyCount serves as both the sequence index and the step index, so 1 selects step 1 of
    /// sequence 1. Each sample entry takes the episode id, the current platform time as its
    /// endDateTime string, and bSampleType set to true.
    /// </summary>
    private void SetupGuestMemberSampleReportData(int dummyCount)
    {
        this.sampleEpisodeClearDataArr = null;

        SequenceEpisodeData[] sequenceEpisodeDataArr = PritevioPlatform.GetTableData()
            .GetSequenceDataController().GetSequenceDataBundle()[dummyCount]
            .GetStepDataBundle()[dummyCount].GetSequenceEpisodeDataBundle();

        EpisodeClearData[] tempEpisodeClearData = new EpisodeClearData[sequenceEpisodeDataArr.Length];

        for (int i = 0; i < sequenceEpisodeDataArr.Length; i++)
        {
            tempEpisodeClearData[i] = new EpisodeClearData();
            tempEpisodeClearData[i].episodeId = sequenceEpisodeDataArr[i].episode_id;
            tempEpisodeClearData[i].endDateTime = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime().ToString();
            tempEpisodeClearData[i].bSampleType = true;
        }
        this.sampleEpisodeClearDataArr = tempEpisodeClearData;
    }

    /// <summary>
    /// Holds one ReportStepData per step of every level except the seventh, in table order.
    /// SetupLearningReport fills it.
    /// </summary>
    private List<ReportStepData> reportStepDataList = new List<ReportStepData>();

    //전체를 초기화. 정보를 넘기는 용도.
    public void ReportDataUpdate()
    {
        // The report-card marker is refreshed first; UpdateLearningReportData then rebuilds the
        // step list and the total count. The result of IsNewStatistics is not used here, but the
        // call writes default PlayerPrefs keys that are missing.
        UpdatekNewReportCardData();
        UpdateLearningReportData();

        IsNewStatistics();
    }

    public void UpdatekNewReportCardData()
    {
        //Key : "Report_Save" + ProfileID
        //Value : 15일 이내 최근 날짜, 최근 날짜를 리포트해서 봤는지 여부
        //변경 : ~"yy-mm-dd hh:mm:ss,(true,false)"
        string newReportDayData = PlayerPrefs.GetString("Report_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");

        //키가 없을 경우 만들기
        if (newReportDayData == "Empty")
        {
            // A missing key means this profile has never stored a marker, so the marker is created
            // instead of compared.
            NonExistSaveData();
        }
        else
        {
            ExistSaveData();
        }
    }

    //기존 데이터가 있는 경우 Bool타입 초기화 안함.
    private void ExistSaveData()
    {
        // The first entry of the filtered bundle is treated as the latest clear, and its
        // endDateTime is compared with the saved part before the comma. If they are equal, nothing
        // is written and the saved seen flag is kept. If they differ, the value is rewritten with
        // ",false"; for example, saved "X,true" with newest time Y becomes "Y,false".
        List<EpisodeClearData> reportBundle = GetVaildEpisodeClearDataBundle();  //리포트에서 보여줄것

        string newReportDayData = PlayerPrefs.GetString("Report_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");
        string[] lastSaveData = newReportDayData.Split(',');     //0:Day 1:Bool

        if (reportBundle[0] != null)
        {
            //저장된 리포트 시간으로 리포트가 없으므로 return
            if (reportBundle[0].endDateTime == lastSaveData[0])
            {
                return;
            }

            //리포트 시간이 다르다는 건 새로운 데이터가 있다는 것. 그러므로 Bool타입 초기화.
            PlayerPrefs.SetString("Report_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), reportBundle[0].endDateTime + ",false");
        }
    }

    //기존 데이터가 없는 경우 만들기
    private void NonExistSaveData()
    {
        // On the first run for a profile, the newest endDateTime is stored together with the
        // unseen flag.
        List<EpisodeClearData> reportBundle = GetVaildEpisodeClearDataBundle();  //리포트에서 보여줄것

        if (reportBundle[0] != null)
        {
            PlayerPrefs.SetString("Report_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), reportBundle[0].endDateTime + ",false");
        }
    }

    private void UpdateLearningReportData()
    {
        // This rebuilds the step list on the manager returned by the platform. The count read
        // below is this instance's field, so it is current only when that manager is this object.
        PritevioPlatform.GetReportManager().SetupLearningReport();

        //저장되는 형식 "총 클리어 수, 시간, Bool타입"
        string saveData = PlayerPrefs.GetString("Report_Learning_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), "Empty");

        //기존데이터가 없는 경우 새로 만든다
        if (saveData == "Empty")
        {
            PlayerPrefs.SetString("Report_Learning_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), totalCompleteEpisodeCount.ToString() + "," + PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime().ToString() + ",false");
        }
        else //기존 데이터가 있는경우 
        {
            // Only the first field of the saved "count,time,flag" string is parsed. If the count
            // is unchanged, nothing is written. Otherwise the new count, the current platform time
            // and ",false" are stored; for example, a saved count of 12 and a current count of 13
            // rewrite the value as "13,<now>,false".
            string[] preData = saveData.Split(',');
            int count = int.Parse(preData[0]);

            //기존 카운트와 동일하면 리턴
            if (count == totalCompleteEpisodeCount)
            {
                return;
            }

            PlayerPrefs.SetString("Report_Learning_Save" + PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), totalCompleteEpisodeCount.ToString() + "," + PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime().ToString() + ",false");
        }
    }

    /// <summary>
    /// Counts the true flags in every step's four-slot bundle. For example, [T,F,T,F] and [T,T,F,F]
    /// give 4.
    /// </summary>
    private int GetTotalCompeteEpisodeCount()
    {
        int count = 0;

        foreach (ReportStepData data in reportStepDataList)
            for (int i = 0; i < data.episdoeCompleteBundle.Length; i++)
            {
                if (data.episdoeCompleteBundle[i])
                {
                    count++;
                }
            }

        return count;
    }

    /// <summary>
    /// Walks each sequence (level) and each of its steps, building one ReportStepData per step.
    /// Both bundles have four slots, so a step can hold at most four episodes here.
    /// </summary>
    public void SetupLearningReport()
    {
        bool bGuest = PritevioPlatform.GetAccountManager().IsGuestIdMember();
        // The list and both totals are reset first, so repeated calls rebuild the data instead of
        // adding to it.
        this.reportStepDataList.Clear();
        this.totalCompleteEpisodeCount = 0;
        this.totalEpisodeCount = 0;

        // level1, level2를 뜻함.
        SequenceData[] sequenceDataArr = PritevioPlatform.GetTableData().GetSequenceDataController().GetSequenceDataBundle();
        StepDataController stepDataController = PritevioPlatform.GetTableData().GetStepDataController();       // 단계별 voca/sentence 갯수를 보고서에 표시하기 위해 참조한다.

        for (int i = 0; i < sequenceDataArr.Length; i++)
        {
            string level = sequenceDataArr[i].level_id;

            SequenceStepData[] sequenceStepDataArr = sequenceDataArr[i].GetStepDataBundle();
            for (int k = 0; k < sequenceStepDataArr.Length; k++)
            {
                //7번째 스텝은 보고서 출력안함
                if( k == 6)
                {
                    continue;
                }

                //localvalue값 초기화
                ReportStepData reportStepData = new ReportStepData();
                reportStepData.vocaList = new List<string>();
                reportStepData.sentenceList = new List<string>();
                reportStepData.episdoeCompleteBundle = new bool[4];
                reportStepData.episdoeIdBundle = new string[4];

                reportStepData.level = level;
                // (Step id), title
                reportStepData.stepId = sequenceStepDataArr[k].id;
                reportStepData.stepNum = k + 1; //step 번호를 붙여줌.
                StepData stepData = stepDataController.GetStepData(reportStepData.stepId);
                reportStepData.stepTitle = stepData.step_title;
                
                // 스텝 내 에피소드 데이터
                SequenceEpisodeData[] episodeDataArr = sequenceStepDataArr[k].GetSequenceEpisodeDataBundle();
                for (int j = 0; j < episodeDataArr.Length; j++)
                {
                    this.totalEpisodeCount++;

                    // 게스트일 경우, 체험용 클리어 진도를 부여함.
                    if (!bGuest)
                    {
                        // Signed-in profiles use the stored progress; guests use the sample
                        // progress.
                        reportStepData.episdoeCompleteBundle[j] = episodeDataArr[j].isProgress;
                    }
                    else
                    {
                        reportStepData.episdoeCompleteBundle[j] = episodeDataArr[j].isSampleDataProgress();
                    }

                    if (reportStepData.episdoeCompleteBundle[j])
                    {
                        this.totalCompleteEpisodeCount++;
                    }

                    string episodeId = episodeDataArr[j].episode_id;
                    reportStepData.episdoeIdBundle[j] = episodeId;
                    EpisodeData episodeData = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(episodeId);
                    string rpt_voca = episodeData.rpt_voca;
                    string rpt_sentence = episodeData.rpt_sentence;
                    string rpt_song = episodeData.rpt_song;
                    string rpt_phonics = episodeData.rpt_phonics;

                    // Word and sentence counts are added only for completed episodes. Values "4"
                    // and "2" add four words and two sentences; an unparsable value adds 0.
                    if (!bGuest)
                    {
                        // 진행한 에피소드만 단어, 문장 수를 더한다.
                        if (episodeDataArr[j].isProgress)
                        {
                            int.TryParse(episodeData.rpt_novoca, out this.resultV);
                            reportStepData.completeVocaCount += this.resultV;
                            int.TryParse(episodeData.rpt_nosentence, out this.resultS);
                            reportStepData.completeSentenceCount += this.resultS;
                        }
                    }
                    else
                    {
                        // 체험용 진도가 있는 에피소드만 단어, 문장 수를 더한다.
                        if( episodeDataArr[j].isSampleDataProgress() )
                        {
                            int.TryParse(episodeData.rpt_novoca, out this.resultV);
                            reportStepData.completeVocaCount += this.resultV;
                            int.TryParse(episodeData.rpt_nosentence, out this.resultS);
                            reportStepData.completeSentenceCount += this.resultS;
                        }
                    }
                    
                    // An episode without rpt_voca skips the rest of the loop body, so its
                    // sentence, song and phonics values are not read either.
                    if (string.IsNullOrEmpty(rpt_voca))
                    {
                        continue;
                    }

                    // 스텝 학습의 단어, 문장들을 리포트에 추가한다.
                    // rpt_voca 등의 문자열 = "vocaId,voca1 | voca2 | ... | vocaN"

                    // vocaId만 뽑아냅니다.
                    if (rpt_voca.Contains(","))
                    {
                        // For an "id,words" value, only the part before the first comma is kept,
                        // with no duplicate check. A value without a comma is added only if it is
                        // not already listed.
                        string[] vocaIdAndVoca = rpt_voca.Split(',');
                        reportStepData.vocaList.Add(vocaIdAndVoca[0]);
                    }
                    else if (!reportStepData.vocaList.Contains(rpt_voca))
                    {
                        reportStepData.vocaList.Add(rpt_voca);
                    }
                    else
                    {
                        Debug.Log("voca not , / true Contains ");
                    }

                    // sentence
                    const char SEPARATOR = ',';
                    // The sentence value is handled the same way: the part before the first comma,
                    // or the whole string, is added every time.
                    if (rpt_sentence.Contains(SEPARATOR.ToString()))
                    {
                        //like 166,I'm happy
                        string[] tempArray = rpt_sentence.Split(SEPARATOR);
                        reportStepData.sentenceList.Add(tempArray[0]);
                    }
                    else
                    {
                        reportStepData.sentenceList.Add(rpt_sentence);
                    }

                    // song - Color, Size
                    if (!string.IsNullOrEmpty(rpt_song))
                    {
                        // A later non-empty value overwrites an earlier one, so each step keeps at
                        // most one song title and one phonics title: those of the last episode
                        // that has them.
                        reportStepData.rpt_song = rpt_song;
                    }

                    if (!string.IsNullOrEmpty(rpt_phonics))
                    {
                        reportStepData.rpt_phonics = rpt_phonics;
                    }
                }

                reportStepDataList.Add(reportStepData);     // 이하의 값이 모두 완성되면 Level, Step 갯수로 만들어진 리스트 요소에 추가한다.
            }
        }
    }
    //---------------------------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------------------------

    //통계 리포트의 맴버변수
    private Dictionary<string, StatisticsRangeResultData> dictionaryStatisticsRage = new Dictionary<string, StatisticsRangeResultData>();    

    /// <summary>
    /// Ranking results are cached per profile id, next to the range results held in
    /// dictionaryStatisticsRage.
    /// </summary>
    private Dictionary<string, StatisticsRankResultData> dictionaryStatisticsRank = new Dictionary<string, StatisticsRankResultData>();
    private static Dictionary<string, int> countTable;

    // 통계 리포트 리스트 셋업
    public void SetStatisticsRangeResultData(StatisticsRangeResultData statisticsRangeResultData)
    {
        // The first result for a profile is stored as given. Later results copy only the
        // within-days averages and the day arrays into the stored object, so the entire averages
        // and resultStatisticsType keep the values received first.
        if (statisticsRangeResultData != null)
        {
            if (!this.dictionaryStatisticsRage.ContainsKey(statisticsRangeResultData.profileID))
            {
                this.dictionaryStatisticsRage.Add(statisticsRangeResultData.profileID, statisticsRangeResultData);
            }
            else
            {
                StatisticsRangeResultData tempData = this.dictionaryStatisticsRage[statisticsRangeResultData.profileID];
                tempData.playTimeAverageData.myAverageWithinDays = statisticsRangeResultData.playTimeAverageData.myAverageWithinDays;
                tempData.playTimeAverageData.memberAverageWithinDays = statisticsRangeResultData.playTimeAverageData.memberAverageWithinDays;
                tempData.playTimeAverageData.dayAveryArray = statisticsRangeResultData.playTimeAverageData.dayAveryArray;

                tempData.playCountAverageData.myAverageWithinDays = statisticsRangeResultData.playCountAverageData.myAverageWithinDays;
                tempData.playCountAverageData.memberAverageWithinDays = statisticsRangeResultData.playCountAverageData.memberAverageWithinDays;
                tempData.playCountAverageData.dayAveryArray = statisticsRangeResultData.playCountAverageData.dayAveryArray;
            }
        }
    }

    public void AddProfileStatisticsRangeData()
    {
    }

    // 통계 리포트 리스트 셋업
    public void SetStatisticsRankResultData(StatisticsRankResultData statisticsRankResultData)
    {
        if (statisticsRankResultData != null)
        {
            // The stored lists are cleared and refilled in place, so anyone holding the stored
            // object sees the new rankings.
            if (!this.dictionaryStatisticsRank.ContainsKey(statisticsRankResultData.profileID))
            {
                this.dictionaryStatisticsRank.Add(statisticsRankResultData.profileID, statisticsRankResultData);
            }
            else
            {
                StatisticsRankResultData tempData = this.dictionaryStatisticsRank[statisticsRankResultData.profileID];
                tempData.playRankEpisodeData.faverEpisodeList.Clear();
                tempData.playRankEpisodeData.faverEpisodeList.AddRange(statisticsRankResultData.playRankEpisodeData.faverEpisodeList);
                tempData.playRankEpisodeData.faverSongList.Clear();
                tempData.playRankEpisodeData.faverSongList.AddRange(statisticsRankResultData.playRankEpisodeData.faverSongList);
            }
        }
    }

    /// <summary>
    /// Guests, and profiles without cached data, get a newly generated random sample on every call,
    /// so two calls can return different values.
    /// </summary>
    public StatisticsRangeResultData GetStatisticsRangeData()
    {
        if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
        {
            return GetSampleRangeData();
        }
        else
        {
            string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

            if (this.dictionaryStatisticsRage.ContainsKey(profileId))
            {
                return this.dictionaryStatisticsRage[profileId];
            }
            else
            {
                return GetSampleRangeData();
            }
        }
    }

    /// <summary>
    /// Picks the ranking data by the same rule as the range data; the error logs record which
    /// branch was taken.
    /// </summary>
    public StatisticsRankResultData GetStatisticsRankData()
    {
        if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
        {
            Debug.LogError("4. GetSampleRankData");
            return GetSampleRankData();
        }
        else
        {
            string profileId = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

            if (this.dictionaryStatisticsRank.ContainsKey(profileId))
            {
                Debug.LogError("5. dictionaryStatisticsRank[currentProfileID]");
                return this.dictionaryStatisticsRank[profileId];
            }
            else
            {
                Debug.LogError("6. GetSampleRankData");
                return GetSampleRankData();
            }
        }
    }

    /// <summary>
    /// Fills fixed average strings, then gives every preallocated dayAveryArray slot a random value
    /// and a date. Slot 0 is dated today, and each following slot is one day earlier.
    /// </summary>
    private StatisticsRangeResultData GetSampleRangeData()
    {
        StatisticsRangeResultData refienRangeData = new StatisticsRangeResultData();

        refienRangeData.resultStatisticsType = "sample";

        StatisticsData playTimeAverageData = refienRangeData.playTimeAverageData;

        playTimeAverageData.myAverageWithinDays = "45";         //step 레벨에서 나눠서보여주는 클리어 타임
        playTimeAverageData.memberAverageWithinDays = "60";     
        playTimeAverageData.myEntireAverage = "75";
        playTimeAverageData.memberEntireAverage = "120";

        int dayTime = 0;        //300 이상으로 지정하면 바에 가득가득 들어감. 
        DateTime today = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();

        for (int i = 0; i < playTimeAverageData.dayAveryArray.Length; i++)
        {
            playTimeAverageData.dayAveryArray[i] = new DayAverageData();
            DayAverageData tempDayAverageData = playTimeAverageData.dayAveryArray[i];

            // Random.Range with int bounds excludes the maximum, so the minutes run from 0 to 179.
            dayTime = UnityEngine.Random.Range(0, 180);
            tempDayAverageData.myAverege = dayTime.ToString();
            tempDayAverageData.recordDate = today.ToString();

            today = today.AddDays(-1);
        }

        // Play Count Average Data        
        StatisticsData playCountAverageData =  refienRangeData.playCountAverageData;

        playCountAverageData.myAverageWithinDays = "3.5";
        playCountAverageData.memberAverageWithinDays = "5";
        playCountAverageData.myEntireAverage = "6.5";
        playCountAverageData.memberEntireAverage = "4";

        float random = 0f;      //바 최대치 20

        today = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
   
            for (int i = 0; i < playCountAverageData.dayAveryArray.Length; i++)
        {
            playCountAverageData.dayAveryArray[i] = new DayAverageData();
            DayAverageData tempDayAverageData = playCountAverageData.dayAveryArray[i];

            //바 최대 높이는 20 100이 넘어도 바는 20이 끝.
            int rand = UnityEngine.Random.Range(0, 20);

            float randFloat = UnityEngine.Random.Range(0f, 1f);
            random = rand + randFloat;

            tempDayAverageData.myAverege = random.ToString("N1");
            tempDayAverageData.recordDate = today.ToString();

            today = today.AddDays(-1);
        }

        return refienRangeData;
    }

    /// <summary>
    /// Sample ranking data is a fixed list of three episodes and three songs.
    /// </summary>
    private StatisticsRankResultData GetSampleRankData()
    {
        StatisticsRankResultData refienRankData = new StatisticsRankResultData();
        refienRankData.resultStatisticsType = "sample";

        RankEpisodeData playRankEpisodeData = refienRankData.playRankEpisodeData;

        // + >> 단어
        playRankEpisodeData.faverEpisodeList.AddRange(new string[] { "e101_w1", "e102_w2", "e103_w3" });

        // + >> 송
        playRankEpisodeData.faverSongList.AddRange(new string[] { "e101_w3", "e102_w3", "e103_w3" });

        return refienRankData;
    }

    //---------------------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------------------

    //New 이미지 표시할 지 안할 지 판단하는 메서드들
    //play타임, play 횟수, 배운 방법이 모두 false일 경우 return false
    public bool IsNewStatistics()
    {
        //하나라도 true일 경우 return true
        if (IsNewStatisticsPlayTime() || IsNewStatisticsPlayCount() || IsNewStatisticsRankEpisode())
        {
            return true;
        }

        return false;
    }

    //statisticsType 입력시 해당 타입의 new가 있는지 체크
    public bool IsNewStatisticsByType(string statisticsType)
    {
        bool result = false;

        // An unrecognized type string returns false.
        switch (statisticsType)
        {
            case "m_stat_time_new":
                result = IsNewStatisticsPlayTime();
                break;
            case "m_stat_play_new":
                result = IsNewStatisticsPlayCount();
                break;
            case "m_stat_rank_new":
                result = IsNewStatisticsRankEpisode();
                break;
        }

        return result;
    }

    //키값과 현재 데이터 값을 비교하여 새로운 차트인지 아닌지 확인 후 true,false를 return
    //같은 경우 false, 다른경우 true
    public bool IsNewStatisticsPlayTime()
    {
        //profileID
        string profileID = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        //play타임 key
        string m_stat_time_new = profileID + "m_stat_time_new";
        //차트 날짜 key
        string statisticsDateKey = profileID + "statistics_date";

        // Missing keys are seeded so later reads have a value. The date key is also reset when it
        // holds "0" or is empty, because DateTime.Parse would throw on those values.
        if (!PlayerPrefs.HasKey(m_stat_time_new))
        {
            PlayerPrefs.SetString(m_stat_time_new, "0");
        }



        if (!PlayerPrefs.HasKey(statisticsDateKey))
        {
            PlayerPrefs.SetString(statisticsDateKey, "2011-06-01");
        }


        if (PlayerPrefs.GetString(statisticsDateKey).Equals("0") || PlayerPrefs.GetString(statisticsDateKey).Equals(string.Empty))
        {
            PlayerPrefs.SetString(statisticsDateKey, "2011-06-01");
        }


        // For guests, or without cached data, this is a new random sample, so the slot-0 average
        // will usually differ from the saved one.
        StatisticsRangeResultData statsData = GetStatisticsRangeData();

        if (statsData.playTimeAverageData.dayAveryArray[0].myAverege == null || statsData.playTimeAverageData.dayAveryArray[0].recordDate == null)
        {
            return false;
        }

        //현재 내평균과 날짜값
        string myAverege = statsData.playTimeAverageData.dayAveryArray[0].myAverege;
        //이전 내평균
        string playerPrefsDayAverage = PlayerPrefs.GetString(m_stat_time_new);

        DateTime newRecordDate = DateTime.Parse(statsData.playTimeAverageData.dayAveryArray[0].recordDate);
        string shortsRecordDate = newRecordDate.ToShortDateString();

        DateTime lastSaveDate = DateTime.Parse(PlayerPrefs.GetString(statisticsDateKey));
        string shortsSaveDate = lastSaveDate.ToShortDateString();

        //전 평균값과 이전 차트의 생성날짜와 같으면 false return
        if (myAverege.Equals(playerPrefsDayAverage) && shortsRecordDate.Equals(shortsSaveDate))
        {            
            return false;
        }

        DateTime today = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
        today.AddDays(-7);

        // A record dated after the current platform time also counts as not new.
        if (today < newRecordDate)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares the slot-0 average of the play-count data, but takes the null check and the date
    /// from the play-time data. It also shares the statistics_date key with the play-time check, so
    /// saving either one moves the date for both.
    /// </summary>
    public bool IsNewStatisticsPlayCount()
    {
        string profileID = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        string m_stat_play_new = profileID + "m_stat_play_new";
        string statisticsDateKey = profileID + "statistics_date";



        
        if (!PlayerPrefs.HasKey(m_stat_play_new))
        {
            PlayerPrefs.SetString(m_stat_play_new, "0");
        }

        if (!PlayerPrefs.HasKey(statisticsDateKey))
        {
            PlayerPrefs.SetString(statisticsDateKey, "2011-06-01");
        }

        StatisticsRangeResultData statsData = GetStatisticsRangeData();

        if (statsData.playTimeAverageData.dayAveryArray[0].myAverege == null || statsData.playTimeAverageData.dayAveryArray[0].recordDate == null)
        {
            return false;
        }

        string myAverege = statsData.playCountAverageData.dayAveryArray[0].myAverege;
        string playerPrefsDayAverage = PlayerPrefs.GetString(m_stat_play_new);        

        DateTime newRecordDate = DateTime.Parse(statsData.playTimeAverageData.dayAveryArray[0].recordDate);
        string shortsRecordDate = newRecordDate.ToShortDateString();
        
        DateTime lastSaveDate = DateTime.Parse(PlayerPrefs.GetString(statisticsDateKey));
        string shortsSaveDate = lastSaveDate.ToShortDateString();

        if (myAverege.Equals(playerPrefsDayAverage) && shortsRecordDate.Equals(shortsSaveDate))
        {
            return false;
        }

        DateTime today = PritevioPlatform.GetAppManager().GetPlatformDateTime().GetDateTime();
        today.AddDays(-7);

        if (today < newRecordDate)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Joins the episode list and then the song list, and compares them position by position with
    /// the comma-split saved string. Positions beyond the saved length are not compared. For
    /// example, saved "a,b" against [a,c,d] differs at position 1 and returns true, while [a,b,d]
    /// returns false.
    /// </summary>
    public bool IsNewStatisticsRankEpisode()
    {
        string profileID = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        string m_stat_rank_new = profileID + "m_stat_rank_new";

        if (PlayerPrefs.HasKey(m_stat_rank_new) == false)
        {
            PlayerPrefs.SetString(m_stat_rank_new, string.Empty);
        }

        List<string> rankEpisode = new List<string>();

        rankEpisode.AddRange(GetStatisticsRankData().playRankEpisodeData.faverEpisodeList);
        rankEpisode.AddRange(GetStatisticsRankData().playRankEpisodeData.faverSongList);

        string LastSaveString = PlayerPrefs.GetString(m_stat_rank_new);

        char[] Sperator = { ',' };
        string[] splitArray = LastSaveString.Split(Sperator);

        for (int i = 0; i < rankEpisode.Count; i++)
        {
            //저장된 순위와 다른 항목이 있으면 새로운 차트
            if (i < splitArray.Length)
            {
                if (rankEpisode[i].Equals(splitArray[i]) == false)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 내 평균 시간을 바꼈으니, 기존에 확인시간을 바꿔준다
    public void SaveLastAverageTime()
    {
        string profileID = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        string m_stat_time_new = profileID + "m_stat_time_new";
        string statisticsDateKey = profileID + "statistics_date";

        string myAverege = GetStatisticsRangeData().playTimeAverageData.dayAveryArray[0].myAverege;

        PlayerPrefs.SetString(m_stat_time_new, myAverege);                   //average time이 바꼇으니 확인시간 바꿈

        string recordDate = GetStatisticsRangeData().playTimeAverageData.dayAveryArray[0].recordDate;

        PlayerPrefs.SetString(statisticsDateKey, recordDate);
    }

    public void SaveLastAverageCount()
    {
        string profileID = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        string m_stat_play_new = profileID + "m_stat_play_new";
        string statisticsDateKey = profileID + "statistics_date";

        string myAverege = GetStatisticsRangeData().playCountAverageData.dayAveryArray[0].myAverege;

        PlayerPrefs.SetString(m_stat_play_new, myAverege);                   //average count가 바꼇으니 확인시간 바꿈

        string recordDate = GetStatisticsRangeData().playTimeAverageData.dayAveryArray[0].recordDate;

        PlayerPrefs.SetString(statisticsDateKey, recordDate);
    }

    /// <summary>
    /// Joins the entries with commas and no trailing comma, matching the split in
    /// IsNewStatisticsRankEpisode.
    /// </summary>
    public void SaveLastRankEpisode()
    {
        List<string> saveEpisode = new List<string>();

        saveEpisode.AddRange(GetStatisticsRankData().playRankEpisodeData.faverEpisodeList);
        saveEpisode.AddRange(GetStatisticsRankData().playRankEpisodeData.faverSongList);

        string profileID = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();

        string m_stat_rank_new = profileID + "m_stat_rank_new";

        string saveString = string.Empty;

        for (int i = 0; i < saveEpisode.Count; i++)
        {
            saveString += saveEpisode[i];

            if (i < saveEpisode.Count - 1)
            {
                saveString += ",";
            }
        }

        PlayerPrefs.SetString(m_stat_rank_new, saveString);
    }

    //------------------------------------------------------------------------------------


    //UI 부분에서 Statistics의 날짜 영역을 변경할 때 사용하는 함수
    public string GetNewStatisticsDate()
    {
        // The date is taken from slot 0 of the play-count data.
        string date = GetStatisticsRangeData().playCountAverageData.dayAveryArray[0].recordDate;
        return date;
    }

    public string GetMyEntireAverageTime()
    {
        return GetStatisticsRangeData().playTimeAverageData.myEntireAverage;
    }

    public string GetMyAverageWithinDays()
    {
        return GetStatisticsRangeData().playTimeAverageData.myAverageWithinDays;
    }

    //보고서, 통계, 학습 Quest 체크

    //--------------------------------------------
    //보고서 카드 확인 퀘스트
    public void CheckLearningCardQuest()
    {
        string date = System.DateTime.Today.ToShortDateString();
        string storedDate = PlayerPrefs.GetString("DateQuestDailyCheckLearningCard", System.DateTime.Today.ToShortDateString());

        if (date != storedDate)
        {
            PlayerPrefs.SetInt("QuestDailyCheckLearningCard", 0);
        }
    }
    //보고서 표 확인 퀘스트
    public void CheckReprotCardQuest()
    {
        // Uses the same day check as the learning card quest, with the report card keys.
        string date = System.DateTime.Today.ToShortDateString();
        string storedDate = PlayerPrefs.GetString("DateQuestDailyCheckReportCard", System.DateTime.Today.ToShortDateString());

        if (date != storedDate)
        {
            PlayerPrefs.SetInt("QuestDailyCheckReportCard", 0);
        }
    }
    //통계 확인 퀘스트
    public void CheckStatisticsQuest()
    {
        // Uses the same day check as the learning card quest, with the statistics keys.
        string date = System.DateTime.Today.ToShortDateString();
        string storedDate = PlayerPrefs.GetString("DateQuestDailyCheckStatistics", System.DateTime.Today.ToShortDateString());

        if (date != storedDate)
        {
            PlayerPrefs.SetInt("QuestDailyCheckStatistics", 0);
        }
    }
}
