/*
 * Schedules the gimmicks. Three seconds after Start or RestartGimmick, it calls GameGimmick, which
 * picks one of four gimmick objects at random and starts its GimmickAnimaition. A pick is never
 * the same as the previous pick. CheckNum and CheckClick are shared flags that GimmickAnimaition
 * and GimmickClick read and clear, and GameGimmick sets both back to true. Each finished
 * appearance calls GameGimmick again. EndGimmick stops the cycle: it halts the tweens and
 * coroutines, snaps the four objects to their hidden points and deactivates them.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

public class GimmickController : MonoBehaviour {
	public GameObject gimmick0;
	public GameObject gimmick1;
	public GameObject gimmick2;
	public GameObject gimmick3;

	int tempRandomNum;
	/// <summary>
	/// Holds the last index picked. The value 11 is outside 0 to 3, so the first pick never needs a
	/// redraw.
	/// </summary>
	int tempSaveNum = 11;

	bool checkNum = true;
	bool checkClick = true;
	
	public bool CheckNum{
		get{ return checkNum;}
		set{ checkNum = value;}
	}

	public bool CheckClick{
		get{ return checkClick;}
		set{ checkClick = value;}
	}

	// Use this for initialization
	void Start () {
		StartCoroutine("WaitForGimmick");

	}

	public void RestartGimmick(){
		Debug.Log("RestartGimmick()");
		EndGimmick();
		StartCoroutine("WaitForGimmick");
	}

	public void EndGimmick(){
		Debug.Log("EndGimmick");
		StopCoroutine("WaitForGimmick");
		gimmick0.GetComponent<GimmickAnimaition>().StopItweenAndCoroutine();
		gimmick1.GetComponent<GimmickAnimaition>().StopItweenAndCoroutine();
		gimmick2.GetComponent<GimmickAnimaition>().StopItweenAndCoroutine();
		gimmick3.GetComponent<GimmickAnimaition>().StopItweenAndCoroutine();
		
		gimmick0.GetComponent<GimmickClick>().StopItweenAndCoroutine();
		gimmick1.GetComponent<GimmickClick>().StopItweenAndCoroutine();
		gimmick2.GetComponent<GimmickClick>().StopItweenAndCoroutine();
		gimmick3.GetComponent<GimmickClick>().StopItweenAndCoroutine();

		gimmick0.transform.localPosition = gimmick0.GetComponent<GimmickAnimaition>().GetPosition();	
		Debug.Log("Gimmick 0 Pos =  " +   gimmick0.GetComponent<GimmickAnimaition>().GetPosition().x + "  ////// " +		gimmick0.GetComponent<GimmickAnimaition>().GetPosition().y);	
		gimmick1.transform.localPosition = gimmick1.GetComponent<GimmickAnimaition>().GetPosition();
		Debug.Log("Gimmick 1 Pos =  " +   gimmick1.GetComponent<GimmickAnimaition>().GetPosition().x + "  ////// " +		gimmick1.GetComponent<GimmickAnimaition>().GetPosition().y);
		gimmick2.transform.localPosition = gimmick2.GetComponent<GimmickAnimaition>().GetPosition();
		gimmick3.transform.localPosition = gimmick3.GetComponent<GimmickAnimaition>().GetPosition();
		
		gimmick0.SetActive(false);
		gimmick1.SetActive(false);
		gimmick2.SetActive(false);
		gimmick3.SetActive(false);
		
	}


	public void GameGimmick(){
		if(!checkNum){
			checkNum = true;
			checkClick = true;
		}

		// With int bounds, Range excludes the upper bound, so the result is 0 to 3.
		tempRandomNum = UnityEngine.Random.Range(0, 4);
		if(tempRandomNum == tempSaveNum){
		// Redraws until the value differs. For example, if the last pick was 2 and 2 is drawn
		// again, drawing repeats until 0, 1 or 3 comes up.
		while(tempRandomNum == tempSaveNum){
			tempRandomNum = UnityEngine.Random.Range(0, 4);
			}
			tempSaveNum = tempRandomNum;
			MoveGimmick(tempRandomNum);
		}else{
			tempSaveNum = tempRandomNum;
			MoveGimmick(tempRandomNum);
			
		}
	}

	/// <summary>
	/// Any value outside 0 to 3 starts nothing.
	/// </summary>
	void MoveGimmick(int num){
		if(num == 0){
			gimmick0.GetComponent<GimmickAnimaition>().StartAni();
		}
		if(num == 1)
		{
			gimmick1.GetComponent<GimmickAnimaition>().StartAni();
		}
		if(num == 2)
		{
			gimmick2.GetComponent<GimmickAnimaition>().StartAni();
		}
		if(num == 3)
		{
			gimmick3.GetComponent<GimmickAnimaition>().StartAni();
		}
	}
	
	IEnumerator WaitForGimmick(){
		yield return new WaitForSeconds(3.0f);

		GameGimmick();
	}
	





}
