/*
 * Activates gamesArray entries in order, the first at Start and one more per NextGameStart call,
 * stopping after index 3, so at most four games are turned on.
 */
using System;
using UnityEngine;

[Serializable]
public class ChooseGame_S101_C1 : MonoBehaviour
{
	public GameObject[] gamesArray;
	int index;
	
	//	Use this for initialization
	public virtual void Start ()
	{
		NextGameStart ();
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual void NextGameStart ()
	{
		if (index <= 3)
		{
			gamesArray [index].active = true;
			index++;
		}
	}
}
