/*
 * Shows a clickable collection box only when the tagged AppMgr's Mgr_Episode is in collection mode
 * with the chapter cleared and this box's index is not yet collected. Clicking the box marks its
 * index collected, spawns a stamp effect and a copy of the box sound, then hides the box after one
 * second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CollectionBox : MonoBehaviour {	
	
	public Camera cam;	
	public int	index_Collection = 0;
	public Transform	effect_Stamp;
	public AudioSource sound_Box;
	
	Ray	ray;
	RaycastHit	hit;
	Transform	myTransform;
	
	public void Start () {				
		myTransform = gameObject.transform;
		
		if(!cam) cam = Camera.main;
		
		// Hidden by default, so the box stays hidden if the AppMgr object or its Mgr_Episode
		// component is missing.
		myTransform.gameObject.SetActive(false);	
		
		GameObject AppMgr = GameObject.FindWithTag("AppMgr");
		if(AppMgr != null) {
			Mgr_Episode EpisodeMgr = (Mgr_Episode)AppMgr.GetComponent("Mgr_Episode");		
			if(EpisodeMgr != null) {
				if(EpisodeMgr.bCollectionMode && EpisodeMgr.bClearChapter) {
					if(!EpisodeMgr.checkSuccessCollections[index_Collection])
						myTransform.gameObject.SetActive(true);	
				}
			}
		}
	}
	
	public void Update () {		
		if(Input.GetMouseButtonDown(0)) {
			ray = cam.ScreenPointToRay(Input.mousePosition);
			// Each box casts its own ray on every click, up to 100 units. Any hit starts the
			// coroutine, which then checks whether the hit was this box.
			if(Physics.Raycast(ray, out hit, 100)) {
				// Clicks made while the game is paused (timeScale 0) are ignored.
				if(Time.timeScale == 0) return;
				StartCoroutine(CheckProcess(hit));
			}
		}
	}
	
	public IEnumerator CheckProcess(RaycastHit hit) {
		if(hit.transform == myTransform) {
			GameObject AppMgr = GameObject.FindWithTag("AppMgr");
			if(AppMgr != null) {
				Mgr_Episode EpisodeMgr = (Mgr_Episode)AppMgr.GetComponent("Mgr_Episode");		
				if(EpisodeMgr != null) {
					// An out-of-range index skips only the marking; the effect, sound and hiding
					// still happen.
					if(index_Collection < EpisodeMgr.checkSuccessCollections.Length)
						EpisodeMgr.checkSuccessCollections[index_Collection] = true;
				}
			}
			
			Vector3 pos = myTransform.position;
			// The stamp is placed 0.5 units farther along z than the box.
			pos.z = pos.z + 0.5f;			
			Instantiate(effect_Stamp, pos, Quaternion.identity);
			
			AudioSource tempSound = (AudioSource)Instantiate(sound_Box);
			tempSound.Play();
			
			// Scaled time, so the box stays visible for one second of game time before hiding.
			yield return new WaitForSeconds(1.0f);
			
			myTransform.gameObject.SetActive(false);	
		}
	}
}
