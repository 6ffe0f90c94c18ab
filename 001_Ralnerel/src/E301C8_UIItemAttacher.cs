/*
 * For each attach point, spawns a random prefab from the four-prefab block for the given index and
 * parents it to that point. ResetAllData hides all points and fills successIndex with -1.
 */
using UnityEngine;

public class E301C8_UIItemAttacher : MonoBehaviour 
{
	public Transform[] attachTransform;
	public GameObject[] uiItem;

	int[] successIndex;

	void Start () 
	{
		ResetAllData();
	}
	
	void Update () 
	{
		
	}

	void AttachItem(int index)
	{
		for(int i = 0 ; i < attachTransform.Length ; i++)
		{
			int randomIndex = GetRandomIndex(index);

			GameObject clone = Instantiate(uiItem[randomIndex], attachTransform[i].transform.position, uiItem[randomIndex].transform.rotation) as GameObject;
			clone.transform.parent = attachTransform[i];
			clone.SetActive(true);
		}
	}

	int GetRandomIndex(int index)
	{
		// The integer upper bound is exclusive, so index 2 gives 8 to 11.
		return Random.Range(index * 4, index * 4 + 4);
	}

	void ResetAllData()
	{
		foreach(Transform trans in attachTransform)
		{
			trans.gameObject.SetActive(false);
		}

		successIndex = new int[attachTransform.Length];

		for(int i = 0 ; i < successIndex.Length ; i++)
		{
			successIndex[i] = -1;
		}
	}
}
