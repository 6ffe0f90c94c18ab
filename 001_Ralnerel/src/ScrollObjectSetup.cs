/*
 * Each frame after updates, changes the label of every child within fDistance world units of
 * CheckCenterBox and resets all others; with fDistance 100, a child 80 units away changes and one
 * 120 away resets. Children are collected once in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollObjectSetup : MonoBehaviour {

	public GameObject CheckCenterBox;

	public float fDistance = 100;
	public List<GameObject> objChilrenList;

	public ScrollObjectSetup()
	{
	}

	void Start()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			objChilrenList.Add( transform.GetChild(i).gameObject );
		}
	}

	void LateUpdate()
	{
		for (int i = 0; i<objChilrenList.Count; i++)
		{
			if ( Vector3.Distance(CheckCenterBox.transform.position, objChilrenList[i].transform.position) <= fDistance )
			{
				objChilrenList[i].GetComponent<LabelObjectSetUp>().ChangeLabelObject();
			}
			else
			{
				objChilrenList[i].GetComponent<LabelObjectSetUp>().ResetLabelObject();
			}
		}
	}
}
