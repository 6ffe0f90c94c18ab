/*
 * Holds one quiz's settings and dialog references. GetQuiz returns its own GameObject so
 * e103_QuizBlock can collect it into a quiz list.
 */
using UnityEngine;
public class e103_Quiz : MonoBehaviour
{
	public enum ExampleType
	{
		Shuffle,
		Order,
	}
	public int QuizID = 10000;
	public int MedalID = 0;
	public bool isSolved = false;
	public ExampleType QuizType = ExampleType.Shuffle;
	public GameObject Dialog_Quiz;
	public GameObject[] Dialog_Success_Array;
	public GameObject[] Dialog_Fail_Array;
	public GameObject QuizSubject;
	public GameObject[] ExampleImage;
	
	
	void Start () {
	
	}
	public GameObject GetQuiz()
	{
		return gameObject;
	}
 
}
