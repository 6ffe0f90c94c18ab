/*
 * Each ActionStart hides the current number object and shows the next one, until the array runs
 * out.
 */
using UnityEngine;

public class E301G2_GuideNumber : MonoBehaviour {

	public GameObject[] number;
	int curIndex = 0;

	void ActionStart()
	{
		number[curIndex++].SetActive(false);
		if(curIndex < number.Length){
			number[curIndex].SetActive(true);
		}
	}
}
