/*
 * Balloon skin that, on a tab change, scatters pooled balloon copies over the template positions
 * and tints the background from the active skin settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinController_Balloon : SkinController {

	public GameObject[] balloonObjs;

	private bool isDelay;

	public float delayTime = 1.5f;

	public override void ChangeBgColor(int tapIndex)
	{
		ShowBalloon();

		if(OBBEVOServiceClient.skinInfo.GetActivity() == true && OBBEVOServiceClient.skinInfo.isUseBG == true)
		{
			bg.color = OBBEVOServiceClient.skinInfo.bgColor;   
		}
	}

	public List<GameObject> moveObjList = new List<GameObject>();

	/// <summary>
	/// Reuses an inactive pooled copy whose name contains the given name. Otherwise it clones the
	/// matching template under the same parent with unit scale and no rotation, and adds the clone
	/// to the pool. Returns null when no template matches.
	/// </summary>
	public GameObject Getballoon(string name){
		foreach(GameObject obj in moveObjList)
		{
			if(obj.activeSelf == false && obj.name.Contains(name))
			{
				return obj;
			}
		}
		foreach(GameObject obj in balloonObjs)
		{
			if(obj.name.Contains(name))
			{
				GameObject nObj = Instantiate(obj) as GameObject;
				nObj.transform.parent = obj.transform.parent;
				nObj.transform.localScale = Vector3.one;
				nObj.transform.rotation = Quaternion.Euler(Vector3.zero);
				moveObjList.Add(nObj);
				return nObj;
			}
		}
		return null;
	}

	public void ShowBalloon()
	{
		if(FlowController.currentFlowName != FLOW_CONTROL_NAME.MAIN_LEVEL)
		{
			return;
		}

		if(isDelay == true)
		{
			return;
		}

		// isDelay blocks repeat calls until CheckDealy runs delayTime seconds later.
		isDelay = true;
		List<GameObject> unusedSpots = new List<GameObject>();
		unusedSpots.AddRange(balloonObjs);

		for(int i = 0; i < balloonObjs.Length ; i++)
		{
			GameObject obj = Getballoon(balloonObjs[i].name);

			if(obj == null)
			{
				continue;
			}

			// Each balloon takes a distinct random template position, which is removed once used,
			// and starts moving 0.15 s after the previous one.
			int posIndex = Random.Range(0,unusedSpots.Count);
			obj.transform.position= unusedSpots[posIndex].transform.position;

			unusedSpots.Remove(unusedSpots[posIndex]);

			obj.GetComponent<MoveActionComponent>().MoveAction(0.15f * i);
		}
		
		Invoke("CheckDealy",delayTime);
	}


	public void CheckDealy()
	{
		isDelay = false;
	}

}
