/*
 * Shuffles the hearts with random pair swaps, then grows them to scaleToSize one at a time, 2
 * seconds apart, turning each collider on when its growth ends. Tapping a grown heart spawns a
 * touch effect, shrinks the heart to a tenth and grows it back. Its collider stays off until it
 * has grown back, so it can't be tapped again mid-growth.
 */
using UnityEngine;
using System.Collections;

public class HeartGimmickCon_S106_C2 : MonoBehaviour {
	
	public GameObject[] hearts;
	public GameObject effTouch;
	public float scaleToSize;
	
	public Camera cam;
	
	private IEnumerator Start()
	{
		for(int i = 0; i < hearts.Length; i++)
		{
			// Swaps hearts.Length random pairs, and a pair whose two indices match moves nothing;
			// only the order in which hearts grow changes.
			int n1 = Random.Range(0, hearts.Length);
			int n2 = Random.Range(0, hearts.Length);
			
			GameObject tempGameObj = hearts[n1];
			hearts[n1] = hearts[n2];
			hearts[n2] = tempGameObj;
		}
		
		//하트의 수 만큼 배열
		for(int i = 0; i < hearts.Length; i++)
		{
			iTween.ScaleTo(hearts[i], iTween.Hash("scale", Vector3.one * scaleToSize,
												  "speed", 0.6f,
												  "oncompletetarget", gameObject,
												  "oncomplete", "SetObjColliderEnable",
												  "oncompleteparams", hearts[i],
												  "easetype", "linear"));
			
			yield return new WaitForSeconds(2f);
		}
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit, 100f))
			{
				GameObject obj = hit.transform.gameObject;
				
				for(int i = 0; i < hearts.Length; i++)
				{
					if(obj == hearts[i])
					{
						((GameObject)Instantiate(effTouch, hit.point, Quaternion.identity)).SetActive(true);
						
						obj.collider.enabled = false;
						// The shrink is relative to the current size, so a heart at scale 2 drops
						// to 0.2 before growing back.
						obj.transform.localScale *= 0.1f;
						iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one * scaleToSize,
													    "speed", 0.6f,
													    "oncompletetarget", gameObject,
													    "oncomplete", "SetObjColliderEnable",
														"oncompleteparams", hearts[i],
													    "easetype", "linear"));
						
						break;
					}
				}
			}
		}
	}
	
	private void SetObjColliderEnable(GameObject obj)
	{
		obj.collider.enabled = true;
	}
}
