using UnityEngine;
using System.Collections.Generic;

public class e103_QuizSelector : MonoBehaviour {
	
	public GameObject[] Quiz_Array;//100개 정도 안에서 뽑는다.
	public int ReturnQuizNumber = 1;//리턴되는 퀴즈 갯수
	
	public List<GameObject> QuizObj_List = new List<GameObject>();//Inspector 창에서 Quiz_Array와 Pair로 나타나서 고르는 용도이다.
	
	// Use this for initialization
	void Awake () {
		List<GameObject> TempList = new List<GameObject>();
		TempList.AddRange(Quiz_Array);
		
		for(int i = 0; i < ReturnQuizNumber ; i++)
		{
			int RandomSeed = Random.Range(0,TempList.Count);
			
			QuizObj_List.Add(TempList[RandomSeed]);
			TempList.Remove(TempList[RandomSeed]);
		}
	}
	
	void Start () {
		
	}
	
	public GameObject[] GetQuiz()
	{
		return QuizObj_List.ToArray();
	}
	
	public void SetQuizIndex(int nIndex)
	{
		QuizObj_List.Clear();
		QuizObj_List.Add(Quiz_Array[nIndex]);
	}
}
