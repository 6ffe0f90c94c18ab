/*
 * Scrolls objects from targetObj's position to destiObj's position with a linear iTween, launching
 * one every intervalTime seconds. scrollObjList is a pool: EndAction hides each arriving object
 * and puts it back at the start. The coroutine reuses the first inactive object, or instantiates a
 * random prefab from orginObjs when none is free.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollActionComponent : MonoBehaviour {
	public GameObject[] orginObjs;
	public GameObject targetObj;
	public GameObject destiObj;
	public bool isAction = true;

	public List<GameObject> scrollObjList = new List<GameObject>();
	public float moveSpeed = 0.5f;
	public float intervalTime = 3.0f;
	public bool isScroll = true;
	
	// Use this for initialization
	void Start () {
		if(isAction){
			StarAction();
		}
	}

	public void StarAction(){
		isScroll = true;
		// Restarting resumes every pooled object that is still active before the spawn loop
		// restarts.
		if(scrollObjList.Count > 0){
			for(int i = 0; i < scrollObjList.Count; i++){
				if(scrollObjList[i].activeSelf){
					iTween.MoveTo(scrollObjList[i],iTween.Hash(
						"position",destiObj.transform.position,
						"speed",moveSpeed,
						"easetype",iTween.EaseType.linear,
						"oncomplete","EndAction",
						"oncompletetarget",this.gameObject,
						"oncompleteparams", scrollObjList[i]
					));
				}
			}
		}
		// Stopping the coroutine by name first keeps repeated starts from running two spawn loops.
		StopCoroutine("ScrollCoroutine");
		StartCoroutine("ScrollCoroutine");
	}

	public void EndAction(GameObject obj){
		obj.SetActive(false);
		obj.transform.position = targetObj.transform.position;
	}

	public void StopAction(){
		isScroll = false;
		if(scrollObjList.Count > 0){
			for(int i = 0; i < scrollObjList.Count; i++){
				if(scrollObjList[i].activeSelf){
					iTween.Stop(scrollObjList[i]);
				}
			}
		}
	}
	
	IEnumerator ScrollCoroutine() {
		// isScroll is checked only before each wait, so a StopAction during the wait still
		// launches one more object.
		while(isScroll){
			yield return new WaitForSeconds(intervalTime);
			
			GameObject obj = null;
			for(int i=0; i<scrollObjList.Count; i++){
				if(scrollObjList[i].activeSelf == false){
					obj = scrollObjList[i];
					break;
				}
			}
			if(obj == null){
				obj = Instantiate(orginObjs[Random.Range(0,orginObjs.Length)]) as GameObject;
				// New objects become children of this object at unit scale.
				obj.transform.parent = transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.position = targetObj.transform.position;
				scrollObjList.Add(obj);
			}
			obj.SetActive(true);
			iTween.MoveTo(obj,iTween.Hash(
				"position",destiObj.transform.position,
				"speed",moveSpeed,
				"easetype",iTween.EaseType.linear,
				"oncomplete","EndAction",
				"oncompletetarget",this.gameObject,
				"oncompleteparams", obj
				));
		}
	}
}
