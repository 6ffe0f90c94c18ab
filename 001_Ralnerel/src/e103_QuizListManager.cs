/*
 * Shuffles the categories and concatenates each one's shuffled block list into QuizBlock_List.
 * GetQuizBlockList returns that list once SetUpCategoryList has run.
 */
using UnityEngine;
using System.Collections.Generic;
public class e103_QuizListManager : MonoBehaviour 
{
	public GameObject[] QuizCategory_Array;
	public List<GameObject> QuizBlock_List = new List<GameObject>();
	
	void Start () 
	{
		
	}
	
	public void SetUpCategoryList()
	{
		QuizBlock_List.Clear();
		List<int> RandomLst = new List<int>();
		for(int i = 0 ; i<QuizCategory_Array.Length ; i++)
		{
			RandomLst.Add(i);
		}
		for(int i = 0 ; i<QuizCategory_Array.Length ; i++)
		{
			int Index = Random.Range(i,RandomLst.Count);
			int mTemp1 = RandomLst[i];
			RandomLst[i] = RandomLst[Index];
			RandomLst[Index] = mTemp1;
		}
		for(int i = 0 ; i < RandomLst.Count ; i++)
		{
			// Every category entry is expected to be non-null and carry e103_QuizCategory.
			List<GameObject> QuizLst = QuizCategory_Array[RandomLst[i]].GetComponent<e103_QuizCategory>().GetQuizBlockLst();
			QuizBlock_List.AddRange(QuizLst);
		}
	}
	public List<GameObject> GetQuizBlockList()
	{
		return QuizBlock_List;
	}
}
