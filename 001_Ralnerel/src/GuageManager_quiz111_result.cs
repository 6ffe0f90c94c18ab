/*
 * Fills the result screen from the saved success count: it positions a progress bar and writes an
 * "n/5" label and a score out of 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuageManager_quiz111_result : MonoBehaviour {

	public GameObject bar;
	public Text guageText;
	public Text scoreText;

	int successNumber;

	// Use this for initialization
	void Start () {
		successNumber = PlayerPrefs.GetInt ("SuccessCount_quiz111");
		SetSuage ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void SetSuage(){
		// The bar steps evenly by 121.2 from -303 to 303, and the score is the count times 20. For
		// example, a count of 3 gives x = 60.6, "3/5" and "60". Any count outside 0 to 5 leaves
		// both texts unchanged and the bar at -303.
		float barPosX = -303;
		switch(successNumber){
		case 0:
			barPosX = -303f;
			guageText.GetComponent<Text>().text = "0/5";
			scoreText.GetComponent<Text>().text = "0";
			break;
		case 1:
			barPosX = -181.8f;
			guageText.GetComponent<Text>().text = "1/5";
			scoreText.GetComponent<Text>().text = "20";
			break;
		case 2:
			barPosX = -60.6f;
			guageText.GetComponent<Text>().text = "2/5";
			scoreText.GetComponent<Text>().text = "40";
			break;
		case 3:
			barPosX = 60.6f;
			guageText.GetComponent<Text>().text = "3/5";
			scoreText.GetComponent<Text>().text = "60";
			break;
		case 4:
			barPosX = 181.8f;
			guageText.GetComponent<Text>().text = "4/5";
			scoreText.GetComponent<Text>().text = "80";
			break;
		case 5:
			barPosX = 303;
			guageText.GetComponent<Text>().text = "5/5";
			scoreText.GetComponent<Text>().text = "100";
			break;
		}
		// Only the anchored x position moves; y is always 0.
		bar.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (barPosX, 0);
	}
}
