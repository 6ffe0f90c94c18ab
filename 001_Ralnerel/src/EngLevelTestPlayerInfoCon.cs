/*
 * Keeps the child's score in an English level test. It counts and grades like the E301 quiz
 * score keeper (PlusScoreAtIndex, IsPass against passScore); at the end of the test,
 * SaveNextSceneName saves under "EngLevelTestNextScene" the scene the child goes on to:
 * passSceneName after a pass, failSceneName otherwise.
 */
using UnityEngine;

public class EngLevelTestPlayerInfoCon : PlayerInfoCon_E301_Quiz
{
    public string passSceneName;
    public string failSceneName;

    public void SaveNextSceneName()
    {
        PlayerPrefs.SetString("EngLevelTestNextScene", IsPass() ? passSceneName : failSceneName);
        PlayerPrefs.Save();
    }
}
