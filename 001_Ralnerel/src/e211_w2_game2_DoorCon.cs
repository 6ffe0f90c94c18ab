using UnityEngine;

public class e211_w2_game2_DoorCon : MonoBehaviour {
	
	public Transform trans_origin;
	
	public GameObject[] doorNumber = new GameObject[5];
	
	// Use this for initialization
	void Start () {
	}
	
	void ShowQuiz(int num)
	{
		for(int i = 0; i < doorNumber.Length; i++)
		{
			doorNumber[i].SetActive(false);
		}
		doorNumber[num].SetActive(true);
		gameObject.transform.position = trans_origin.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
