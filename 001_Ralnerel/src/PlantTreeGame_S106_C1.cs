/*
 * Runs a planting game: the player taps a tree choice, the matching prefab drops in above the
 * current hole and eases down into it, and soil appears a second later. An arrow marks the current
 * hole. Touch comes back only after the soil appears, so holes fill strictly in order. An idle
 * timer starts waitActionItem if the player waits waitActionDelay seconds with touch on, and
 * filling every hole starts endActionItem.
 */
using UnityEngine;
using System.Collections;

public class PlantTreeGame_S106_C1 : MonoBehaviour {
	
	public GameObject startActionItem;
	public GameObject waitActionItem;
	public float waitActionDelay;
	public GameObject actionItem;
	public GameObject endActionItem;
	public GameObject[] ui_Trees;
	public GameObject[] treePrefabs;
	public GameObject[] reactionChars;
	public GameObject arrow;
	public Transform[] holeTransforms;
	public Transform seedlingsParent;
	public AudioSource[] Sounds;
	
	public Camera cam;
	
	private bool isTouchEnable;
	private int gamePlayCnt;
	/// <summary>
	/// float.MaxValue turns the idle timer off, because checkTime + waitActionDelay can then never
	/// fall below Time.time.
	/// </summary>
	private float checkTime = float.MaxValue;
	
	private void Start()
	{
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		// The arrow hovers 0.25 units above the first hole. isTouchEnable starts false, so the
		// first tree can only be planted once it has been set.
		arrow.transform.position = new Vector3(holeTransforms[gamePlayCnt].position.x, holeTransforms[gamePlayCnt].position.y + 0.25f,holeTransforms[gamePlayCnt].position.z);
		arrow.SetActive(true);
	}
	
	private void Update()
	{
		// Once every hole is filled, input and the twinkle are switched off again on every frame.
		if(gamePlayCnt == holeTransforms.Length)
		{
			SetIsTouchDisable();
		}
		
		// This fires once per idle spell, because checkTime is reset to MaxValue before the
		// message is sent.
		if(Time.time > checkTime + waitActionDelay)
		{
			SetCheckTimeMax();

			waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		
		if(Input.GetMouseButtonDown(0) && isTouchEnable)
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit, 100f))
			{
				GameObject obj = hit.transform.gameObject;
				
				//체크
				for(int i = 0; i < ui_Trees.Length; i++)
				{
					// ui_Trees and treePrefabs are matched by index, so tapping ui_Trees[2] plants
					// treePrefabs[2].
					if(obj == ui_Trees[i])
					{
						SetIsTouchDisable();
						ConversationStop();
						
						actionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						
						PlantTree(treePrefabs[i]);						
						// The count goes up after PlantTree, so the tween targets the current
						// hole, but before BurySand runs, so there gamePlayCnt already points at
						// the next hole.
						gamePlayCnt++;
						
						break;
					}
				}
			}
		}
	}
	
	private void PlantTree(GameObject gameObj)
	{
		arrow.SetActive(false);
		GameObject tempObj = Instantiate(gameObj,
										 new Vector3(holeTransforms[gamePlayCnt].position.x, 
													 holeTransforms[gamePlayCnt].position.y + 1f,
													 holeTransforms[gamePlayCnt].position.z),
										 gameObj.transform.rotation) as GameObject;
		
		//20150218 스케일값 때문에 추가
		tempObj.transform.localScale = gameObj.transform.lossyScale;
		
		//트리들 묶음으로
		tempObj.transform.parent = seedlingsParent;
		
		// The copy starts 1 unit above the hole and tweens onto the hole's transform; when it
		// lands, BurySand receives the new instance.
		iTween.MoveTo(tempObj, iTween.Hash("position", holeTransforms[gamePlayCnt],
										   "oncompletetarget", gameObject,
										   "oncomplete", "BurySand",
										   "oncompleteparams", tempObj));
		
		Sounds[0].Play();
	}
	
	private void BurySand(GameObject gameObj)
	{
		StartCoroutine("BurySandCoroutine", gameObj);
	}
	
	
	private IEnumerator BurySandCoroutine(GameObject gameObj)
	{
		yield return new WaitForSeconds(1f);
		
		gameObj.transform.FindChild("seedling_soil").gameObject.SetActive(true);
		
		if(gamePlayCnt < holeTransforms.Length)
		{
			arrow.transform.position = new Vector3(holeTransforms[gamePlayCnt].position.x, holeTransforms[gamePlayCnt].position.y + 0.25f,holeTransforms[gamePlayCnt].position.z);
			arrow.SetActive(true);
			SetIsTouchEnable();
		}
		else if(gamePlayCnt == holeTransforms.Length)
		{
			// When the last hole is filled, one more second passes before the end action starts.
			yield return new WaitForSeconds(1f);
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void SetIsTouchEnable()
	{
		// The arrow child's animation stops while the player may tap and plays while input is
		// locked.
		if(arrow.transform.GetChild(0).gameObject.animation.isPlaying)
		{
			arrow.transform.GetChild(0).gameObject.animation.Stop();
		}
		
		gameObject.SendMessage("TwinkleStart", SendMessageOptions.DontRequireReceiver);
		
		isTouchEnable = true;
		
		SetCheckTimeNow();
	}
	
	private void SetIsTouchDisable()
	{
		
		if(!arrow.transform.GetChild(0).gameObject.animation.isPlaying)
		{
			arrow.transform.GetChild(0).gameObject.animation.Play();
		}
	
		gameObject.SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
		
		isTouchEnable = false;
		
		SetCheckTimeMax();
	}
	
	private void SetCheckTimeNow()
	{
		checkTime = Time.time;
	}
	
	private void SetCheckTimeMax()
	{
		checkTime = float.MaxValue;
	}
	
	private void ConversationStop()
	{
		for(int i = 0; i < reactionChars.Length; i++)
		{
			// Any reaction voice still playing is stopped so it doesn't overlap the planting
			// action.
			if(reactionChars[i].audio.isPlaying)
			{
				reactionChars[i].audio.Stop();
			}
		}
	}
}
