/*
 * Highlights the on-screen object that matches the linked quiz process's correct answer. Start
 * finds the position of the correct UI item or correct answer item in the quiz process's array and
 * takes the element at the same position in itemArr, so itemArr must be ordered in parallel with
 * that array. A coroutine then shows the object once or toggles it on and off. OnDisable stops the
 * coroutine and hides the object; in ActiveDeactive mode it also reverses the answer-child
 * activation done at the coroutine's start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CorrectItemDirectionCon_Quiz_E111 : MonoBehaviour {

    public EngQuizProcessCon engQuizProcessCon;
    public enum ItemMatchType { uiItem, answerItem};
    public ItemMatchType itemMatchType;
    public enum ItemShowType { activate, blink};
    public ItemShowType itemShowType;
    public enum ItemChildActiveType { none, Active, ActiveDeactive};
    public ItemChildActiveType itemChildActiveType;
    public GameObject[] itemArr;
    protected GameObject item;	
	void Start () {
        item = GetItem();
        StartCoroutine("ShowCoroutine");
	}
	
	void Update () {
	
	}
    protected GameObject GetItem() {
        GameObject correctItem = null;
        if (itemMatchType == ItemMatchType.uiItem)
        {
            for (int i = 0; i < engQuizProcessCon.uiItemArr.Length; i++)
            {
                if (engQuizProcessCon.uiItemArr[i] == engQuizProcessCon.correctUIItem)
                {
                    // Matching is by position: if uiItemArr[2] is correctUIItem, itemArr[2] is the
                    // object shown.
                    correctItem = itemArr[i];
                    break;
                }
            }
        }
        else if (itemMatchType == ItemMatchType.answerItem)
        {
            for (int i = 0; i < engQuizProcessCon.answerItemArr.Length; i++)
            {
                if (engQuizProcessCon.answerItemArr[i] == engQuizProcessCon.correctAnswerItem)
                {
                    correctItem = itemArr[i];
                    break;
                }
            }
        }
        Debug.Log(correctItem.name);
        return correctItem;
    }
    IEnumerator ShowCoroutine() {
        if (itemChildActiveType == ItemChildActiveType.Active ||
            itemChildActiveType == ItemChildActiveType.ActiveDeactive)
        {
            engQuizProcessCon.SetActiveAnswerChild();
        }
        if (itemShowType == ItemShowType.activate)
        {
            item.SetActive(true);
        }
        else if (itemShowType == ItemShowType.blink)
        {
            // One-second cycle, 0.5 s on and 0.5 s off, that ends only when OnDisable stops the
            // coroutine; OnDisable then hides the object, whichever state it was left in.
            while (true)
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
        if (itemChildActiveType == ItemChildActiveType.ActiveDeactive)
        {
            engQuizProcessCon.SetDeactiveAnswerChild();
        }
    }
}
