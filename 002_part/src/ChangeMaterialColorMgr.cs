/*
 * Recolors one material of the object named trolls_dress_002 with the shared pen color each time
 * ActionStart delivers a success count, and fires extra actions on some counts. Counts of the form
 * 3n+2 trigger successActionItem. Counts 3, 6, 9 and so on trigger penChangeItem and, delayTime
 * seconds later, a switch to a new pen color.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class ChangeMaterialColorMgr : MonoBehaviour 
{
	public GameObject obj_Target;
	public GameObject[] penUIItem;
	public GameObject penChangeItem;
	public GameObject successActionItem;
	public int index_ChangeMaterial = -1;
	
	public float delayTime;
	
	private int successCount;
	private PenColorSingleton penColorMgr;
	
	public virtual void Awake()
	{
		penColorMgr = PenColorSingleton.GetInstance();
	}
	
	public virtual void ActionStart(int index)
	{
		successCount = index;
		
		ChangeColor();
		
		// Restarting cancels a pending TimeCheck so only the latest count drives ActionPlay.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void ChangeColor()
	{
		if (successCount%3 == 2)
		{
			successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		
		if (successCount > 1 && (successCount%3) == 0)
		{
			penChangeItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		
		GameObject target = GameObject.Find("trolls_dress_002");
		if (index_ChangeMaterial < 0 || index_ChangeMaterial >= target.renderer.materials.Length)	return;
		target.renderer.materials[index_ChangeMaterial].color = penColorMgr.GetColor();
	}
	
	public virtual void ActionPlay()
	{
		if (successCount > 1 && (successCount%3) == 0)
		{
			penColorMgr.ChangeColor();
		}
	}
	
	public virtual IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(delayTime);

		ActionPlay();
		
		yield return null;
	}
}
