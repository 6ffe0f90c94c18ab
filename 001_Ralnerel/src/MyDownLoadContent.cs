/*
 * Keeps the list of downloaded step IDs in memory and mirrors it to PlayerPrefs as one
 * comma-separated string under DownloadStepIdList, where the value Empty means none. Awake loads
 * the saved string into the list, and SetDownLoadStepId adds a step to both.
 * RecoveryDownLoadPlayerPrefs writes the list back out and marks each step's download record as 1.
 */
using System.Collections.Generic;
using UnityEngine;


public class MyDownLoadContent : MonoBehaviour
{
    public List<string> myDonwnLoadContentList = new List<string>();

    void Awake()
    {
        Setup();
    }

    public void Setup()
    {
        ParsingDownLoadList();
    }

    public void SetDownLoadStepId(string stepId)
    {
        // Duplicates are not filtered, so a step added twice appears twice in both the list and
        // the saved string.
        myDonwnLoadContentList.Add(stepId);
        SetDownLoadStepIdList(stepId);
    }


    void SetDownLoadStepIdList(string newStepId)
    {
        string currentDownLoadStepIdList = PlayerPrefs.GetString("DownloadStepIdList", "Empty");
        
        PDebug.Log("currentDownLoadStepIdList : " + currentDownLoadStepIdList);

		// The first step replaces the Empty marker and later ones are appended, e.g. e1s1 then
		// e1s2 gives e1s1,e1s2.
		if (currentDownLoadStepIdList == "Empty") {

			currentDownLoadStepIdList = newStepId;
                
		}
		else{
			currentDownLoadStepIdList = currentDownLoadStepIdList + "," + newStepId;
		}
		PDebug.Log("new currentDownLoadStepIdList : " + currentDownLoadStepIdList);

		PlayerPrefs.SetString ("DownloadStepIdList", currentDownLoadStepIdList);
        
    }
	
    /// <summary>
    /// 문자열로 저장된 값으로 PlayerPrefs 스텝 값 재설정
    /// </summary>
    void ParsingDownLoadList()
    {
        string stepIdList = PlayerPrefs.GetString("DownloadStepIdList", "Empty");

        if (stepIdList == "Empty") {

			PDebug.Log("MyDownLoadContent return 0");
            return;
		}

		//다운로드 스텝리스트에 값이 추가로 들어가 있을 경우! 
        if (stepIdList.Contains(","))
        {          
            // Loading stops at the first empty entry, so a saved e1s1,,e1s2 loads only e1s1.
            string[] mListArray = stepIdList.Split(',');
            for (int i = 0; i < mListArray.Length; i++)
            {
	            //문자열이 없을 경우!
				if(string.IsNullOrEmpty(mListArray[i])){
				return;
				}
                
				myDonwnLoadContentList.Add(mListArray[i]);
            }
        }
        else
        {
            myDonwnLoadContentList.Add(stepIdList);
        }
    }

    public void RecoveryDownLoadPlayerPrefs()
    {
        if (myDonwnLoadContentList.Count == 0)
        {
            return;
        }
        // Each step is appended to the saved string again, and an empty entry stops the loop.
        for (int i = 0; i < myDonwnLoadContentList.Count; i++)
        {
            if(string.IsNullOrEmpty(myDonwnLoadContentList[i])){
                return;
            }
            PlayerPrefs.SetInt("DownloadAssetBundle" + myDonwnLoadContentList[i], 1);
            SetDownLoadStepIdList(myDonwnLoadContentList[i]);
        }
    }
}
