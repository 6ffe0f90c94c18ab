/*
 * On the first SetSuccess message, turns off the collider of every checkItem object and shows
 * every successEffect object; any later call returns at once.
 */
using UnityEngine;

public class E301G2_CheckItem : MonoBehaviour
{
	public int index;
	public GameObject[] checkItem;
	public GameObject[] successEffect;
	
	bool bSuccess;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	void SetSuccess()
	{
		if(bSuccess)
		{
			return;
		}
		bSuccess = true;
		
		for(int i=0; i<checkItem.Length; i++)
		{
			checkItem[i].collider.enabled = false;
		}
		
		for(int i=0; i<successEffect.Length; i++)
		{
			successEffect[i].SetActive(true);
		}
	}
}
