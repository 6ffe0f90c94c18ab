/*
 * Spawns items in three lanes at createTransform while creation is on. Each new item appears once
 * the last spawned clone is at least createInterval from the spawn point along z. Spawns alternate
 * randomly between UI items from the current step's block of four prefabs and gimmick items.
 * bSuccess records which of the block's four slots have been collected. When all four are set,
 * creation stops and the step advances. After 0.5 s every clone is destroyed and the controller
 * receives SetNextStep.
 */
using UnityEngine;
using System.Collections.Generic;

public class E301C8_GameItemCreator : MonoBehaviour 
{	
	public GameObject[] uiItem;
	public GameObject[] gimickItem;
	public Transform createTransform;
	public float createInterval;
	public float xAreaInterval;
	public GameObject controller;
	/// <summary>
	/// gimickCount counts gimmick spawns in a row. Once it exceeds this value, the next spawn is
	/// forced to be a UI item, so with 2 at most three gimmicks appear consecutively.
	/// </summary>
	public int gimickCreateMaxCount = 2;

	int curStepIndex;
	int count;
	int gimickCount;

	bool bCreateStart;
	GameObject curObj;
	List<GameObject> clone;

	/// <summary>
	/// One flag per slot of the current block, indexed by item index % 4.
	/// </summary>
	bool[] bSuccess;

	void Start () 
	{
		clone = new List<GameObject>();
		bSuccess = new bool[4];

		Init();
	}

	void Init()
	{
		for(int i = 0 ; i < bSuccess.Length ; i++)
		{
			bSuccess[i] = false;
		}
	}
	
	void Update () 
	{
		if(!bCreateStart)
			return;

		// For example, with createInterval 10, nothing spawns until the newest clone is 10 or more
		// units from the spawn point in z.
		if(clone.Count == 0 || Mathf.Abs(clone[clone.Count - 1].transform.position.z - createTransform.position.z) >= createInterval)
		{
			int index = GetRandomIndex();

			// -1 means every slot is collected, so nothing spawns and count stays unchanged.
			if(index >= 0)
			{
				if(gimickCount > gimickCreateMaxCount || Random.Range(0, 2) == 0)
				{
					gimickCount = 0;
					AttachUIItem(index);
				}
				else
				{
					gimickCount++;
					AttachGimickItem();
				}
				
				count++;
			}
		}
	}

	void AttachUIItem(int index)
	{
		// Lane 0, 1 or 2 becomes an x offset of 0, xAreaInterval or twice that.
		int areaIndex = Random.Range(0, 3);

		GameObject clone = Instantiate(uiItem[index], Vector3.zero, Quaternion.identity) as GameObject;
		clone.transform.position = createTransform.position + (Vector3.right * areaIndex * xAreaInterval);
		clone.transform.rotation = uiItem[0].transform.rotation;
		clone.SetActive(true);
		this.clone.Add(clone);
	}

	void AttachGimickItem()
	{
		int areaIndex = Random.Range(0, 3);

		GameObject clone = Instantiate(gimickItem[Random.Range(0, gimickItem.Length)], Vector3.zero, Quaternion.identity) as GameObject;
		clone.transform.position = createTransform.position + (Vector3.right * areaIndex * xAreaInterval);
		clone.transform.rotation = gimickItem[0].transform.rotation;
		clone.SetActive(true);
		this.clone.Add(clone);
	}

	int GetRandomIndex()
	{
		while(!isAllItemSuccess())
		{
			// With step 1 this draws from 4 to 7. It redraws until the slot is still uncollected,
			// and returns only when it finds one or when all are set.
			int index = Random.Range(curStepIndex * 4, (curStepIndex + 1) * 4);

			if(!bSuccess[index % 4])
				return index;
		}

		return -1;
	}

	void CreateStart()
	{
		bCreateStart = true;
	}

	void CreateStop()
	{
		bCreateStart = false;
		curStepIndex++;
	}

	void SetSuccessIndex(GameObject obj)
	{
		int index = obj.GetComponent<E301C8_UIItem>().index;

		// Items outside the current block, such as leftovers from an earlier step, are ignored.
		if(index < curStepIndex * 4 || index >= (curStepIndex + 1) * 4)
			return;
		
		curObj = obj;

		bSuccess[index % 4] = true;

		if(isAllItemSuccess())
		{
			Init();

			CreateStop();
			// After the step has advanced, the delay leaves 0.5 s before the clones are cleared
			// and the controller is told.
			Invoke("SetNextStep", 0.5f);
		}
		else
		{
			ChangeData();
		}
	}

	bool isAllItemSuccess()
	{
		for(int i = 0 ; i < bSuccess.Length ; i++)
		{
			if(!bSuccess[i])
				return false;
		}

		return true;
	}

	void ChangeData()
	{
		bool isFind = false;

		// Clones after the collected object in the list were spawned later. Any of them whose
		// bSuccess is true is replaced in place by a fresh prefab for a still-missing slot.
		for(int i = 0 ; i < clone.Count ; i++)
		{
			if(clone[i] == curObj)
			{
				isFind = true;
			}
			else if(isFind)
			{
				if(clone[i].GetComponent<E301C8_UIItem>().bSuccess)
				{
					int areaIndex = Random.Range(0, 3);
					GameObject newClone = Instantiate(uiItem[GetRandomIndex()], Vector3.zero, Quaternion.identity) as GameObject;
					newClone.transform.position = this.clone[i].transform.position;
					newClone.transform.rotation = this.clone[i].transform.rotation;
					newClone.SetActive(true);
					
					GameObject oldClone = this.clone[i];
					this.clone[i] = newClone;
					oldClone.SetActive(false);
					Destroy(oldClone);
				}
			}
		}
	}
	
	void SetNextStep()
	{
		RemoveAttachItem();
		controller.SendMessage("SetNextStep", SendMessageOptions.DontRequireReceiver);
	}

	void RemoveAttachItem()
	{
		// Clones are deactivated before Destroy, so they vanish at once instead of at the end of
		// the frame.
		foreach(GameObject obj in clone)
		{
			obj.SetActive(false);
			Destroy(obj);
		}
		clone.Clear();
	}
}
