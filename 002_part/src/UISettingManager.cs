/*
 * Registers this scene's pen UI and guide objects in the shared PenColorSingleton and picks the
 * first random color in Awake. On ActionStart it shows the guide for the current color after
 * delayTime.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class UISettingManager : MonoBehaviour 
{
	private PenColorSingleton penColor;
	
	public GameObject[] penUIItem;
	public GameObject[] guideAction;
	
	public float delayTime;
	
	
	public virtual void Awake()
	{
		penColor = PenColorSingleton.GetInstance();
		
		for (int i = 0; i < penUIItem.Length; i++)
		{
			// Only entries that differ from the slot already held are registered.
			if (penUIItem[i] != penColor.GetPenUIItem()[i])
			{
				penColor.SetPenItem(penUIItem[i], guideAction[i]);
			}
		}
		
		penColor.ChangeColor();
	}
	
	public virtual void ActionStart()
	{
		StartCoroutine("TimeCheck");
	}
	
	public virtual void ActionPlay()
	{
		guideAction[penColor.GetColorIndex()].SetActive(true);
	}
	
	public virtual IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(delayTime);

		ActionPlay();
		
		yield return null;
	}
}
