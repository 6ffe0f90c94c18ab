/*
 * Builds the list of quiz objects for one block from Quiz_Array, whose entries carry either an
 * e103_QuizSelector or an e103_Quiz. SetQuizList takes every entry in shuffled order and expands
 * selectors into their quizzes; SetQuizIndex takes just one entry. GetQuizList returns the list
 * last built.
 */
using UnityEngine;
using System.Collections.Generic;
public class e103_QuizBlock : MonoBehaviour 
{
	public enum DrawRule
	{
		Order,
		AllRandom,
	}
	public DrawRule DrawType = DrawRule.AllRandom;
	public GameObject Dialog_QuizAccount;
	public GameObject[] Quiz_Array;
	public int SelectIndex= 0;
	public List<GameObject> Quiz_List = new List<GameObject>();
	public List<int> Index_List = new List<int>();
	
	void Start () 
	{
		
	}
	public void SetQuizList()
	{
		Quiz_List.Clear();
		Index_List.Clear();
		List<int> RandomLst = new List<int>();
		for(int i = 0 ; i<Quiz_Array.Length ; i++)
		{
			Index_List.Add(i);
			RandomLst.Add(i);
		}
		
		// A Fisher–Yates shuffle of two separate permutations: Index_List sets the output order,
		// and RandomLst gives selectors their index.
		for(int i = 0 ; i<Index_List.Count ; i++)
		{
			int UniqueIndex0 = Random.Range(i,Index_List.Count);
			int mTemp0 = Index_List[i];
			Index_List[i] = Index_List[UniqueIndex0];
			Index_List[UniqueIndex0] = mTemp0;
			
			int UniqueIndex1 = Random.Range(i,RandomLst.Count);
			int mTemp1 = RandomLst[i];
			RandomLst[i] = RandomLst[UniqueIndex1];
			RandomLst[UniqueIndex1] = mTemp1;
			
		}
		// In Order mode, each selector at position i gets a distinct index. With 3 entries and
		// RandomLst [2,0,1], entry 0 gets index 2.
		if(DrawType == DrawRule.Order)
		{
			for(int i = 0 ; i< Quiz_Array.Length ; i++)
			{
				if(Quiz_Array[i]!= null && Quiz_Array[i].GetComponent<e103_QuizSelector>() != null)
				{
					Quiz_Array[i].GetComponent<e103_QuizSelector>().SetQuizIndex(RandomLst[i]);
				}
			}
		}
		for(int i = 0 ; i<Index_List.Count ; i++)
		{
			if(Quiz_Array[Index_List[i]]!= null)
			{
				GameObject obj = Quiz_Array[Index_List[i]];
				if(obj.GetComponent<e103_QuizSelector>() != null)
				{
					 Quiz_List.AddRange(obj.GetComponent<e103_QuizSelector>().GetQuiz());
				}
				else if(obj.GetComponent<e103_Quiz>() !=null)
				{
					Quiz_List.Add(obj.GetComponent<e103_Quiz>().GetQuiz());
				}
				
			}
		}
	}
	public void SetQuizIndex(int nIndex)
	{
		Quiz_List.Clear();
		SelectIndex = nIndex;
		// An out-of-range index falls back to a random entry; index 4 with 3 entries picks from
		// 0–2.
		if(nIndex >= Quiz_Array.Length)
		{
			SelectIndex = Random.Range(0 , Quiz_Array.Length);
		}
		if(Quiz_Array[SelectIndex]!= null)
		{
			GameObject obj = Quiz_Array[SelectIndex];
			if(obj.GetComponent<e103_QuizSelector>() != null)
			{
				 Quiz_List.AddRange(obj.GetComponent<e103_QuizSelector>().GetQuiz());
			}
			else if(obj.GetComponent<e103_Quiz>() !=null)
			{
				Quiz_List.Add(obj.GetComponent<e103_Quiz>().GetQuiz());
			}
		}
	}
	public List<GameObject> GetQuizList()
	{
		return Quiz_List;
	}
}
