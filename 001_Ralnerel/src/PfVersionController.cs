/*
 * At start, reads versionNum from each of the first twelve stage buttons. For the map at the same
 * index under the map panel, it activates the child with that number. Both hierarchies need at
 * least twelve children in matching order, and each map needs a child at its version index.
 */
using UnityEngine;

public class PfVersionController : MonoBehaviour {

	GameObject[] maps;
	int[] mapVersionNum;
	int totalStageNumber = 12;

	// Use this for initialization
	void Start () {

		GameObject mapPanel = GameObject.Find("Panel(Map Panel)");
		GameObject mainButtonPanel = GameObject.Find("Scroll View -MainStageButton");

		mapVersionNum = new int[totalStageNumber];

		for(int i = 0; i < totalStageNumber; i++){
			mapVersionNum[i] = mainButtonPanel.transform.GetChild(0).GetChild(i).gameObject.GetComponent<MainSubjectButtonEvent>().versionNum;
		}

		maps = new GameObject[totalStageNumber];
	
		for(int i = 0; i < totalStageNumber; i++){
			maps[i] = mapPanel.transform.GetChild(i).gameObject;

			OpenInputMapVersion(maps[i],mapVersionNum[i]);
		}

	}


	void OpenInputMapVersion(GameObject gob, int num){
		gob.transform.GetChild(num).gameObject.SetActive(true);
	}
}
