/*
 * Shows a stage's progress road up to the length stored in PlatformMapController each time the
 * panel is enabled.
 */
using UnityEngine;

public class PfMapProgress : MonoBehaviour {
	public int stageNum;
	int count;
	GameObject[] progressRoadArray;
	PlatformMapController pMc;	
	int checkInstance = 0;
	void OnEnable()
	{
		if(checkInstance == 0)
		{
			pMc = GameObject.Find("PlatformManager(Platform)").GetComponent<PlatformMapController>();
			count = gameObject.transform.GetChild(0).GetChild(0).childCount;
			progressRoadArray = new GameObject[count];

			for(int i=0;i<count;i++)
			{
				progressRoadArray[i] = gameObject.transform.GetChild(0).GetChild(0).GetChild(i).gameObject;
			}
			checkInstance = 1;
		}
		int roadLength = pMc.pdMapProA[stageNum].roadLength;

		SetProgress(roadLength);
		
	}
		
	void SetProgress(int roadLength)
	{
		
		// The bound is inclusive: roadLength 2 shows segments 0, 1 and 2. The value must stay
		// below the segment count, and segments are never hidden again.
		for(int i=0;i<=roadLength;i++)
		{
			progressRoadArray[i].SetActive(true);
		}
	}
}
