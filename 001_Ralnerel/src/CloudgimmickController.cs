/*
 * Loops a set of cloud objects. Each cloud is reset to its stored local position, then after two
 * seconds it is tweened along local x by the offset x. Only indices 0 to 2 get a tween, and the
 * end of the third tween restarts the cycle through StartCloudGimmick.
 */
using UnityEngine;
using System.Collections;

public class CloudgimmickController : MonoBehaviour {

	public Vector3[]	originPos;
	public GameObject[]	cloudGobs;
	public int			cloudCount;

	public float x;
	public float time0;
	public float time1;
	public float time2;
	public iTween.EaseType easeTypeStart;

	// Use this for initialization
	void Start () {
		StartCloudGimmick();
	}

	public void StartCloudGimmick(){
		// cloudCount must not exceed the length of originPos or of cloudGobs.
		for(int i = 0; i < cloudCount; i++){
			cloudGobs[i].transform.localPosition = originPos[i];
		}
		StartCoroutine("CloudGimmickCoroutine");
	}


	public void StopItweenAndAllCoroutine(){
		StopCoroutine("CloudGimmickCoroutine");
		iTween.Stop();
	}

	IEnumerator CloudGimmickCoroutine(){
		yield return new WaitForSeconds(2);
		for(int i = 0; i < cloudCount; i++){
			if(i == 0){
				iTween.MoveTo(cloudGobs[i],iTween.Hash("position", new Vector3(originPos[i].x+ x,originPos[i].y,originPos[i].z),"islocal",true,"time",time0,"easetype", easeTypeStart));
			} else if(i == 1){
				iTween.MoveTo(cloudGobs[i],iTween.Hash("position", new Vector3(originPos[i].x+ x,originPos[i].y,originPos[i].z),"islocal",true,"time",time1,"easetype", easeTypeStart));
			} else if(i == 2){
				// Only this tween carries the completion callback, so time2 plus the two-second
				// wait sets the loop period.
				iTween.MoveTo(cloudGobs[i],iTween.Hash("position", new Vector3(originPos[i].x+ x, originPos[i].y,originPos[i].z),"islocal",true,"time",time2,"easetype", easeTypeStart,"oncompletetarget", gameObject, "oncomplete", "StartCloudGimmick"));
			}
		}
	}
	

}
