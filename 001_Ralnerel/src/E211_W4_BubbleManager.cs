/*
 * Picks bubbles in random order until all are cleared. ReadyGame fills the remaining list,
 * NextStep draws one at random and plays its cutscene, and ClearStep clears that bubble and
 * removes it from the list. randNum and CurrentIndex hold the current pick, so ClearStep must
 * follow the NextStep that chose it.
 */
using UnityEngine;
using System.Collections.Generic;

public class e211_W4_BubbleManager : MonoBehaviour {

	public GameObject[] BubbleObjs;
	
	public int CurrentIndex = 0;
	public int GuideCount = 2;
	public int randNum = 0;

	List<GameObject> BubbleList = new List<GameObject>();

	public bool isStart = false;

	public GameObject[] CS_GuideBubbleNames;
	public GameObject[] CS_Alphabets;

	public GameObject CS_Clear;

	public GameObject[] TouchHandObjs;


	// Use this for initialization
	void Start () {
	
	}

	public void ReadyGame()
	{
		BubbleList.Clear();
		BubbleList.AddRange(BubbleObjs);
	}

	public void StartGame()
	{
		for(int i = 0; i < BubbleObjs.Length; i++)
		{
			if(i == CurrentIndex)
			{
				BubbleObjs[i].SendMessage("ScaleUp", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				BubbleObjs[i].SendMessage("ScaleDown", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void NextStep()
	{
		if(BubbleList.Count <= 0)
		{
			isStart = false;
			CS_Clear.SetActive(true);
		}
		else
		{
			randNum = Random.Range(0, BubbleList.Count);

			for(int i = 0; i < BubbleObjs.Length; i++)
			{
				// Maps the pick in the remaining list back to its slot in BubbleObjs, because the
				// cutscene and touch-hand arrays use that index.
				if(BubbleObjs[i].Equals(BubbleList[randNum]))
				{
					CurrentIndex = i;
					break;
				}
			}
			
			CallCutScene();
		}
	}

	void CallCutScene()
	{
		// The difference counts bubbles already cleared. With GuideCount 2, the first two picks
		// show the name-guide cutscene and later picks show the alphabet cutscene.
		if((BubbleObjs.Length - BubbleList.Count) < GuideCount)
		{
			CS_GuideBubbleNames[CurrentIndex].SetActive(true);
		}
		else
		{
			CS_Alphabets[CurrentIndex].SetActive(true);
		}
	}

	public void ClearStep()
	{
		BubbleList[randNum].SendMessage("ClearStep", SendMessageOptions.DontRequireReceiver);
		BubbleList.Remove(BubbleList[randNum]);
	}

	public void AllResetBubble()
	{
		for(int i = 0; i < BubbleObjs.Length; i++)
		{
			BubbleObjs[i].SendMessage("ResetScale", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ShowTouchHandEff()
	{
		for(int i = 0; i < TouchHandObjs.Length; i++)
		{
			if(i == CurrentIndex)
			{
				TouchHandObjs[i].SetActive(true);
			}
			else
			{
				TouchHandObjs[i].SetActive(false);
			}
		}
	}
	
	public void HideTouchHandEff()
	{
		for(int i = 0; i < TouchHandObjs.Length; i++)
		{
			TouchHandObjs[i].SetActive(false);
		}
	}
}
