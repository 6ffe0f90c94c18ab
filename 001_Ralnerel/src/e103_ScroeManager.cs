using UnityEngine;
using System.Collections.Generic;

public class e103_ScroeManager : MonoBehaviour {

	public GameObject[] Player_Array;//퀴즈에 참여할 플레이어
	public GameObject[] Led_Array;//엘이디 버튼 fall back 방지용
	public GameObject[] AnswerPosition_Array;//정답 보여주는 위치
	public GameObject NotingObj;//선택을 하지 못했을때 정답처리용 오브젝트
	public medalManager_quiz_e101 MedalManager;
	
	public List<GameObject> Example_List = new List<GameObject>();//선택된 Example 보관 리스트
	public List<GameObject> AnswerImg_List = new List<GameObject>();
	
	public string Line = "=========================";
	
	/// <summary>
	/// 0번 인덱스가 USER
	/// </summary>
	public int[] Score_Array = new int[3];
	
	/// <summary>
	/// 정답을 보여주는 방향 카운트 시간.
	/// </summary>
	public float DirectionTime = 1.0f;
	
	// Use this for initialization
	void Start () {
		NotingObj.SetActive(false);
	}
	
	/// <summary>
	/// Sets the example image.
	/// </summary>
	/// <param name='ExamList'>
	/// Exam list.
	/// </param>
	public void LastExampleImg(GameObject[] ExamList)
	{
		Example_List.Clear();
		foreach(GameObject Img in AnswerImg_List)
		{
			if(Img != null) Destroy(Img);
		}
		AnswerImg_List.Clear();
		
		SetLast(ExamList);
		SetImg(ExamList);
	}
	
	/// <summary>
	/// Sets the letter.
	/// </summary>
	/// <param name='ExamList'>
	/// Exam list.
	/// </param>
	private void SetLast(GameObject[] ExamList)
	{		
		//선택이 된 놈들중에서 제일 먼저 있는 놈을 배열의 제일 앞에 놓고 다른 놈들을 정답지 룰에 맞게 정답 놈을 배치한다
		List<int> ScoreList = new List<int>();
		
		ScoreList.AddRange(Score_Array);
		
		//정답임?
		for(int i = 0; i < ExamList.Length; i++)
		{
			if(ExamList[i].GetComponent<e103_Example>().GetIsSelected())
			{
				Example_List.Add(ExamList[i]);
				if( ExamList[i].GetComponent<e103_Example>().Answer == e103_Example.AnswerType.Correct)
				{
					ScoreList[0]++;
				}
				break;
			}
		}
		
		//선택한게 없다.
		if(Example_List.Count <= 0)
		{
			Example_List.Insert(0,NotingObj);
		}
		
		GameObject Answer = null;
		List<GameObject> OtherAnswer_List = new List<GameObject>();
		
		for(int i = 0; i< ExamList.Length; i++)
		{
			if(ExamList[i].GetComponent<e103_Example>().Answer == e103_Example.AnswerType.Correct)
			{
				Answer = ExamList[i];
			}
			else
			{
				OtherAnswer_List.Add(ExamList[i]);
			}
		}
		
		int ReciveSeed = 0;
		if(ScoreList[1] > ScoreList[2])
		{
			ReciveSeed = 1;
		}
		else if(ScoreList[1] < ScoreList[2])
		{
			ReciveSeed = 2;
		}
		else
		{
			ReciveSeed = Random.Range(1,3);
		}
		
		if((ScoreList[0] - ScoreList[ReciveSeed]) > 0)
		{
			ReciveSeed = 0;
		}
		
		for(int i = 1; i < Player_Array.Length; i++)
		{
			if(i == ReciveSeed)
			{
				Example_List.Add(Answer);
			}
			else
			{
				int RandomSeed = Random.Range(0,OtherAnswer_List.Count);
				Example_List.Add(OtherAnswer_List[RandomSeed]);
			}
		}
	}
	
	/// <summary>
	/// Sets the example image.
	/// </summary>
	/// <param name='ExamList'>
	/// Exam list.
	/// </param>
	public void SetExampleImg(GameObject[] ExamList)
	{
		Example_List.Clear();
		foreach(GameObject Img in AnswerImg_List)
		{
			if(Img != null) Destroy(Img);
		}
		AnswerImg_List.Clear();
		
		SetRandom(ExamList);
		SetImg(ExamList);
	}
	
	/// <summary>
	/// Sets the example image.
	/// </summary>
	/// <param name='ExamList'>
	/// Exam list.
	/// </param>
	private void SetRandom(GameObject[] ExamList)
	{
		
		for(int i = 0; i < ExamList.Length; i++)
		{
			if(ExamList[i].GetComponent<e103_Example>().GetIsSelected())
			{
				Example_List.Insert(0,ExamList[i]);
				break;
			}
		}
		
		if(Example_List.Count <= 0)
		{
			Example_List.Insert(0,NotingObj);
		}
		
		for(int i = 1; i < Player_Array.Length; i++)
		{
			int RandomSeed = Random.Range(0,ExamList.Length);
			Example_List.Insert(i,ExamList[RandomSeed]);
		}
	}
	
	/// <summary>
	/// Sets the image.
	/// </summary>
	/// <param name='ExamList'>
	/// Exam list.
	/// </param>
	public void SetImg(GameObject[] ExamList)
	{
		for(int i = 0; i < Example_List.Count; i++)
		{
			
			GameObject AnswerObj;
			if(Example_List[i].name != NotingObj.name)
			{
				AnswerObj = GameObject.Instantiate(Example_List[i].GetComponent<e103_Example>().GetImgObj()) as GameObject;
				AnswerObj.transform.parent = AnswerPosition_Array[i].transform.parent;
				AnswerObj.transform.position = AnswerPosition_Array[i].transform.position;
				AnswerObj.transform.rotation = AnswerPosition_Array[i].transform.rotation;
				AnswerObj.transform.localScale = AnswerPosition_Array[i].transform.localScale;
			}
			else
			{
				AnswerObj = GameObject.Instantiate(Example_List[i]) as GameObject;
				AnswerObj.transform.parent = NotingObj.transform.parent;
				AnswerObj.transform.position = NotingObj.transform.position;
				AnswerObj.transform.rotation = NotingObj.transform.rotation;
			}
			AnswerObj.SetActive(false);
			AnswerImg_List.Add(AnswerObj);
		}
	}
	
	/// <summary>
	/// Shows the answer direction.
	/// </summary>
	public void ShowAnswerDirection()
	{
		for(int i = 0; i < Example_List.Count; i++)
		{
			AnswerImg_List[i].SetActive(true);
			if(Example_List[i].name == NotingObj.name || Example_List[i].GetComponent<e103_Example>().Answer == e103_Example.AnswerType.Wrong)
			{
				Player_Array[i].SendMessage("WrongAction",SendMessageOptions.DontRequireReceiver);
				Led_Array[i].SendMessage("WrongAction",SendMessageOptions.DontRequireReceiver);
			}
			else if(Example_List[i].GetComponent<e103_Example>().Answer == e103_Example.AnswerType.Correct)
			{
				Player_Array[i].SendMessage("CorrectAction",SendMessageOptions.DontRequireReceiver);
				Led_Array[i].SendMessage("CorrectAction",SendMessageOptions.DontRequireReceiver);
				Score_Array[i]++;
			}
		}

		MedalManager.actorWinCnt[0] = Score_Array[1];
		MedalManager.actorWinCnt[1] = Score_Array[2];
		
		MedalManager.userWinCnt = Score_Array[0];

		Invoke("DirectionComplete",DirectionTime);
	}
	
	/// <summary>
	/// Directions the complete.
	/// </summary>
	private void DirectionComplete()
	{
		for(int i = 0; i < AnswerImg_List.Count; i++)
		{
			AnswerImg_List[i].SetActive(false);
		}
	}
}
