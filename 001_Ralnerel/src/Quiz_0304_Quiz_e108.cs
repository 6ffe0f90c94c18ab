/*
 * Records whether the question called for "Up" or "Down". After answering, it activates that
 * answer's object group and hides every base gingerbread.
 */
using UnityEngine;

public class Quiz_0304_Quiz_e108 : MonoBehaviour {
   public GameObject[] afterAnswerUpObjects;
   public GameObject[] afterAnswerDownObjects;
   public GameObject[] baseGingerbreads;
    int iter;

	// Use this for initialization

    void Start()
    {

        
    }
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Any other string leaves iter unchanged; iter starts at 0, so the Up group is used until
    /// "Down" arrives.
    /// </summary>
    public void GetQuestionQuiz(string s) {
        switch (s) {

            case "Up": iter = 0; break;
            case "Down": iter = 1; break;
        }
    }
    public void ActiveAfterAnswer() {
        if (iter == 0)
        {
            foreach (GameObject gameObj in afterAnswerUpObjects)
            {
                gameObj.SetActive(true);
            }
        }
        else {
            // Any value other than 0 selects the Down group.
            foreach (GameObject gameObj in afterAnswerDownObjects)
            {
                gameObj.SetActive(true);
            }
        }
        foreach (GameObject gameObj in baseGingerbreads) {
            gameObj.SetActive(false);
        }
    }
    
}
