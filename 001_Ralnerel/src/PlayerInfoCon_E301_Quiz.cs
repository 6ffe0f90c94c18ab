/*
 * Holds per-category question counts and scores. IsPass sums every score against passScore and,
 * along the way, saves each category's number of misses to PlayerPrefs under a key built from the
 * episode name and the category.
 */
using UnityEngine;

public class PlayerInfoCon_E301_Quiz : MonoBehaviour 
{
    #region Public Properties

    public int[] questionNumArray;
    public int[] playerScoreArray;
    public string[] scoreCategorys;
    public int passScore;


    #endregion


    #region Private Properties

    #endregion



    public void PlusScoreAtIndex(int index)
    {
        // The index must lie within playerScoreArray.
        playerScoreArray[index]++;
    }

    public bool IsPass()
    {
        int score = 0;

        for (int i = 0; i < playerScoreArray.Length; i++)
        {
            if (questionNumArray[i] > playerScoreArray[i])
            {
                // With 5 questions and 3 correct, 2 is stored, while a category with no misses is
                // not written.
                PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_" + scoreCategorys[i] + "_incorrectNum", questionNumArray[i] - playerScoreArray[i]);
            }

            score += playerScoreArray[i];
        }

        return score >= passScore ? true : false;
    }
}
