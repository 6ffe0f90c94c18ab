/*
 * Shows a row of number objects one at a time, waitTime seconds apart, and plays a sound on each. It then
 * starts a follow-up object. ActionStart sets the first and last indices for the chosen direction
 * and starts a coroutine. The coroutine shows only the current number, messages countSound and
 * steps the index. After the last number it hides them all and calls ShowEndScene.
 */
using UnityEngine;
using System.Collections;

public class CountNumbering : MonoBehaviour {

	public int countMax;
	public GameObject[] numberObject;
	public float waitTime = 1f;
	public GameObject countSound;
	private int maxCount;
	private int curCount;
	public bool isCountDescending = true;

	public GameObject endActionItem;
	public bool isEndSceneMakeIndex = true;
	private int endSceneNum;

	// Use this for initialization
	void Start () {
		endSceneNum = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ActionStart()
	{
		if (isCountDescending) {
			// Example: countMax 3, descending, shows indices 2, 1, then 0. The loop stops before
			// the last index, and the lines after the loop show that index.
			curCount = countMax - 1;
			maxCount = 0;
			StartCoroutine ("CountNumberForDescending");
		} else {
			maxCount = countMax - 1;
			curCount = 0;
			StartCoroutine("CountNumberForAscending");}
	}

	IEnumerator CountNumberForDescending()
	{
		while (curCount != maxCount) {
			for (int i = 0; i < numberObject.Length; i++) numberObject[i].SetActive(false);
			numberObject[curCount].SetActive(true);
			countSound.SendMessage("ActionStart");
			curCount--;
			yield return new WaitForSeconds (waitTime);
		}
		for (int i = 0; i < numberObject.Length; i++) numberObject[i].SetActive(false);
		numberObject[curCount].SetActive(true);
		countSound.SendMessage("ActionStart");
		curCount -- ;
		yield return new WaitForSeconds (waitTime);
		for (int i = 0; i < numberObject.Length; i++) numberObject[i].SetActive(false);
		ShowEndScene ();
	}

	IEnumerator CountNumberForAscending()
	{
		while (curCount != maxCount) {
			Debug.Log("curCount : " + curCount);
			for (int i = 0; i < numberObject.Length; i++) numberObject[i].SetActive(false);
			numberObject[curCount].SetActive(true);
			countSound.SendMessage("ActionStart");
			curCount++;
			yield return new WaitForSeconds (waitTime);
		}
		Debug.Log("curCount : " + curCount);
		for (int i = 0; i < numberObject.Length; i++) numberObject[i].SetActive(false);
		numberObject[curCount].SetActive(true);
		countSound.SendMessage("ActionStart");
		curCount ++;
		yield return new WaitForSeconds (waitTime);
		for (int i = 0; i < numberObject.Length; i++) numberObject[i].SetActive(false);
		ShowEndScene ();
	}

	void ShowEndScene()
	{
		// When set, passes a counter kept by this instance to endActionItem before starting it, so
		// repeated counts send 0, then 1, and so on.
		if (isEndSceneMakeIndex) {
			endActionItem.SendMessage ("SetIndex", endSceneNum);
			endActionItem.SendMessage("ActionStart");
			endSceneNum++;
		} else
			endActionItem.SendMessage("ActionStart");
	}
}
