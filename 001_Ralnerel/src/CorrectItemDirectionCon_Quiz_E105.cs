/*
 * Finds the object in itemArr that stands for the quiz's correct choice and shows it when this
 * component starts, either by turning it on once or by blinking it every half second until the
 * component is disabled. The match is by position: the index of the correct item in
 * engQuizProcessCon's UI or answer array picks the object at the same index here, so itemArr must
 * be ordered like that array.
 */
using UnityEngine;
using System.Collections;

public class CorrectItemDirectionCon_Quiz_E105 : MonoBehaviour {
	public EngQuizProcessCon engQuizProcessCon;
	public ItemMatchType itemMatchType;
	public ItemShowType itemShowType;
	public GameObject[] itemArr;
	public enum ItemMatchType
	{
		uiItem, answerItem
	}
	public enum ItemShowType
	{
		activate, blink
	}
	protected GameObject item;
	// Use this for initialization
	void Start () {
		item = GetItem();
		// Started by name so that OnDisable can stop it with StopCoroutine(string) and then hide
		// the item.
		StartCoroutine("ShowCoroutine");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	protected GameObject GetItem()
	{
		GameObject item=null;
		if(itemMatchType==ItemMatchType.uiItem)
		{
			for(int i=0;i<engQuizProcessCon.uiItemArr.Length;i++)
			{
				if(engQuizProcessCon.uiItemArr[i]==engQuizProcessCon.correctUIItem)
				{
					item = itemArr[i];
					break;
				}
			}
		}
		else if(itemMatchType==ItemMatchType.answerItem)
		{
			for(int i=0;i<engQuizProcessCon.answerItemArr.Length;i++)
			{
				if(engQuizProcessCon.answerItemArr[i]==engQuizProcessCon.correctAnswerItem)
				{
					item = itemArr[i];
					break;
				}
			}
		}
		Debug.Log(item.name);
		return item;
	}
	IEnumerator ShowCoroutine()
	{
		if(itemShowType==ItemShowType.activate)
		{
			item.SetActive(true);
		}
		else if(itemShowType==ItemShowType.blink)
		{
			while(true)
			{
				item.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				item.SetActive(false);
				yield return new WaitForSeconds(0.5f);
			}
		}
	}
	void OnDisable()
	{
		StopCoroutine("ShowCoroutine");
		item.SetActive(false);
	}
}
