using UnityEngine;

public class Quiz_02_Quiz_e108 : MonoBehaviour {
    public GameObject[] reAction;

    int iter;

	// Use this for initialization

    void Start()
    {

        
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void GetQuestionQuiz(string s) {
        switch (s) {

            case "Up": iter = 0; break;
            case "Down": iter = 1; break;
        }
    }
    public void ActiveAfterAnswer() {
        reAction[iter].SetActive(true);
    }
    
}
