/*
 * Returns this category's quiz blocks in shuffled order after preparing each block. In Order mode,
 * every block gets a distinct index from a shuffled 0..n-1; in AllRandom mode, every block builds
 * its full shuffled list.
 */
using UnityEngine;
using System.Collections.Generic;
public class e103_QuizCategory : MonoBehaviour 
{
	public enum DrawRule
	{
		Order,
		AllRandom,
	}
	public DrawRule DrawType = DrawRule.AllRandom;
	public GameObject[] QuizBlock_Array;
	public List<GameObject> QuizBlock_List = new List<GameObject>();
	public List<int> Index_List = new List<int>();

	void Start () 
	{
		
	}
	void Update () 
	{
		
	}
	public List<GameObject> GetQuizBlockLst()
	{
		QuizBlock_List.Clear();
		Index_List.Clear();
		List<int> RandomLst = new List<int>();
		for(int i = 0 ; i<QuizBlock_Array.Length ; i++)
		{
			Index_List.Add(i);
			RandomLst.Add(i);
		}
		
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
		// Every non-null entry is expected to carry e103_QuizBlock.
		for(int i = 0 ; i< QuizBlock_Array.Length ; i++)
		{
			if(QuizBlock_Array[i]!= null)
			{
				switch(DrawType)
				{
				case DrawRule.Order:
					// With 4 blocks, the indices are a permutation of 0–3. A block with fewer
					// quizzes than its index picks one at random.
					QuizBlock_Array[i].GetComponent<e103_QuizBlock>().SetQuizIndex(RandomLst[i]);
					break;
				case DrawRule.AllRandom:
					QuizBlock_Array[i].GetComponent<e103_QuizBlock>().SetQuizList();
					break;
				}
			}
		}
		for(int i = 0 ; i< Index_List.Count ; i++)
		{
			if(QuizBlock_Array[Index_List[i]] != null)
			{
				QuizBlock_List.Add(QuizBlock_Array[Index_List[i]]);
			}
		}
		return QuizBlock_List;
	}
}
