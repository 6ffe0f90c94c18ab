/*
 * Maps the question letter E, F or G to index 0 to 2. SpringUp then shows the seed and sprout at
 * that index and slides both to local z 0.2.
 */
using UnityEngine;

public class Quiz_0507_Quiz_e108 : MonoBehaviour {
   public GameObject[] sprouts;
   public GameObject[] seeds;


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

            case "E": iter = 0;
                break;
            case "F": iter = 1;
                break;
            case "G": iter = 2;
                break;
        }
    }
    public void SpringUp() {
      if (iter >= 0)
        {
            seeds[iter].SetActive(true);
            sprouts[iter].SetActive(true);
            // The seed tween runs from 0.3 s to 0.8 s after the call; the sprout tween runs from 1
            // s to 1.4 s, so the sprout rises after the seed.
            iTween.MoveTo(seeds[iter].gameObject, iTween.Hash("z", 0.2f , "time",0.5f,"delay", 0.3f,"easetype", "linear","islocal",true));
            iTween.MoveTo(sprouts[iter].gameObject, iTween.Hash("z", 0.2f, "time", 0.4f, "delay", 1f,"easetype", "linear", "islocal", true));

          // With iter at -1, further SpringUp calls do nothing until GetQuestionQuiz sets a new
          // letter.
          iter = -1; // using for iteration = singleMode  
        }
        
       
    }
    
}
