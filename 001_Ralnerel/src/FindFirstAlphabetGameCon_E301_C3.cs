/*
 * Runs a drag-and-drop matching game: the player drags an item onto a destination whose name ends
 * with the first letter of the item's name. Start shuffles itemIndexes, lays out the items and
 * opens the first train scene. Update handles press, drag and release in that order, carrying
 * index and itemDestIndex from the press into ProceedGameSuccess or ProceedGameFail. ActivateTouch
 * switches touch on and pulses the round's items, and DeactivateTouch switches it off; loopNum
 * rounds of playGameNum correct drops end the game.
 */
using UnityEngine;
using System.Collections;

public class FindFirstAlphabetGameCon_E301_C3 : SHGameBase
{
	/// <summary>
	/// Round r uses itemIndexes[r * playGameNum] to itemIndexes[r * playGameNum + playGameNum - 1],
	/// so itemIndexes needs at least playGameNum * loopNum entries, which is 16 with the defaults.
	/// </summary>
	public int playGameNum = 8;
	public int loopNum = 2;
	public float itemScaleTime = 0.7f;
	public float itemScaleRatio = 1.3f;
	public float itemDestScaleRatio = 1.1f;

	public GameObject[] items;
	public GameObject[] itemDests;
	
	public GameObject[] trainMoveScenes;
	public GameObject[] speakItemScenes;
	
	public GameObject gameDoneEff;
	
	public Transform[] itemTransforms;
	public Transform[] successEffTransforms;

	public AudioSource scaleSound;
	public AudioSource activateTouchSound;
	public AudioSource clickSound;
	public AudioSource successSound;
	public AudioSource failSound;
	public AudioSource gameDoneSound;

	public Camera cam2d;

	public int[] itemIndexes;
	
	private Vector3 hitObjOriginPos = Vector3.zero;
	/// <summary>
	/// Destination currently enlarged under the dragged item, or null; itemDestOriginLocalScale
	/// keeps its earlier scale so it can be restored.
	/// </summary>
	private GameObject itemDest;
	private Vector3 itemDestOriginLocalScale = Vector3.one;
	
	private Vector3[] itemOriginLocalScales;
	
	private int playGameCnt;
	private int loopCnt;
	
	private int index;
	private int itemDestIndex;

	void Start()
	{
		ShuffleArray(itemIndexes);

		itemOriginLocalScales = new Vector3[items.Length];
		for(int i=0;i<items.Length;i++)
		{
			// Slot i receives item itemIndexes[i], while itemOriginLocalScales is kept by item
			// index, not by slot, which is how the rest of the class reads it.
			items[itemIndexes[i]].transform.position = itemTransforms[i].position;

			itemOriginLocalScales[i] = items[i].transform.localScale;
		}
		
		PlayTrainMoveScene();
	}
	
	void Update()
	{
		if(Time.timeScale == 0f)
		{
			return;
		}

		if(isTouchEnable && GetTouch(gameCam, out ray))
		{
			if(Physics.Raycast(ray, out hit))
			{
				hitObj = hit.transform.gameObject;
				
				// index is a field, so after the break it still names the held item for the
				// release branch and for ProceedGameSuccess.
				for(index=0;index<items.Length;index++)
				{
					if(hitObj == items[index])
					{
						DeactivateTouch();
						StopScene(speakItemScenes);
						StopScene(waitScenes);
						
						// With the held item's collider off, later raycasts reach the destinations
						// beneath it, whose colliders are on only while dragging.
						hitObj.collider.enabled = false;
						hitObjOriginPos = hit.transform.position;
						hitObj.transform.localScale = itemOriginLocalScales[index] * itemScaleRatio;

						isDrag = true;

						for(int i=0;i<itemDests.Length;i++)
						{
							itemDests[i].collider.enabled = true;
						}

						clickSound.Play();
						speakItemScenes[index].SetActive(true);
						break;
					}
				}
			}
		}
		else if(isDrag && GetDrag(gameCam, out ray))
		{
			// Keeps the item's current depth from the camera, so the item follows the pointer in a
			// plane.
			hitObj.transform.position = gameCam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, gameCam.WorldToScreenPoint(hitObj.transform.position).z));
			
			if(Physics.Raycast(ray, out hit))
			{
				for(itemDestIndex=0;itemDestIndex<itemDests.Length;itemDestIndex++)
				{
					if(hit.transform.gameObject == itemDests[itemDestIndex])
					{
						// A destination matches when the last character of its name equals the
						// first character of the item's name, for example an item "Bus" and a
						// destination whose name ends in 'B'. Moving from one match to another
						// restores the old one's scale before enlarging the new one.
						if(hit.transform.name[hit.transform.name.Length - 1] == hitObj.name[0])
						{
							if(itemDest == null)
							{
								itemDestOriginLocalScale = hit.transform.localScale;
								scaleSound.Play();
								hit.transform.localScale = itemDestOriginLocalScale * itemDestScaleRatio;
							}
							else if(itemDest != hit.transform.gameObject)
							{
								itemDest.transform.localScale = itemDestOriginLocalScale;
								itemDestOriginLocalScale = hit.transform.localScale;
								scaleSound.Play();
								hit.transform.localScale = itemDestOriginLocalScale * itemDestScaleRatio;
							}
							itemDest = hit.transform.gameObject;
						}
						else
						{
							if(itemDest != null)
							{
								itemDest.transform.localScale = itemDestOriginLocalScale;
								itemDest = null;
							}
						}
						break;
					}
				}
			}
			else
			{
				if(itemDest != null)
				{
					itemDest.transform.localScale = itemDestOriginLocalScale;
					itemDest = null;
				}
			}
		}
		else if(isDrag && GetTouchRelease(gameCam, out ray))
		{
			hitObj.transform.localScale = itemOriginLocalScales[index];

			if(itemDest != null)
			{
				itemDest.transform.localScale = itemDestOriginLocalScale;
			}
			
			if(Physics.Raycast(ray, out hit))
			{
				// Only the object under the pointer at release counts, not the last highlighted
				// destination.
				itemDest = null;
				
				for(itemDestIndex=0;itemDestIndex<itemDests.Length;itemDestIndex++)
				{
					if(hit.transform.gameObject == itemDests[itemDestIndex])
					{
						itemDest = itemDests[itemDestIndex];
						break;
					}
				}
				
				if(itemDest != null)
				{
					if(itemDest.name[itemDest.name.Length - 1] == hitObj.name[0])
					{
						StartCoroutine("ProceedGameSuccess");
					}
					else
					{
						StartCoroutine("ProceedGameFail");
					}
				}
				else
				{
					StartCoroutine("ProceedGameFail");
				}
			}
			else
			{
				StartCoroutine("ProceedGameFail");
			}

			for(int i=0;i<itemDests.Length;i++)
			{
				itemDests[i].collider.enabled = false;
			}
		}

		CheckWaitTime();
	}
	
	void PlayTrainMoveScene()
	{
		trainMoveScenes[loopCnt].SetActive(true);
	}

	// (미사용) 아이템 설명
	void ExplainItemsOnSight()
	{
		StartCoroutine("ExplainItemsOnSightCoroutine");
	}

	IEnumerator ExplainItemsOnSightCoroutine()
	{
		for(int i=0;i<playGameNum;i++)
		{
			int arrayIndex = loopCnt * playGameNum + i;

			speakItemScenes[itemIndexes[arrayIndex]].SetActive(true);
			
			iTween.ScaleTo(items[itemIndexes[arrayIndex]], iTween.Hash("scale", itemOriginLocalScales[itemIndexes[arrayIndex]] * itemScaleRatio, "time", itemScaleTime, "looptype", "pingpong"));
			scaleSound.Play();
			yield return new WaitForSeconds(itemScaleTime * 2f);
			yield return null;
			
			iTween.Stop(items[itemIndexes[arrayIndex]]);
			
			while(speakItemScenes[itemIndexes[arrayIndex]].activeSelf)
			{
				yield return null;
			}
		}
		
		startScene.SetActive(true);
	}

	/// <summary>
	/// Waits for the item's speak scene to deactivate, then re-enables touch. At playGameNum
	/// successes it closes the round instead: with loopNum 2, the first round end starts the second
	/// train scene and the second round end ends the game.
	/// </summary>
	IEnumerator ProceedGameSuccess()
	{
		isDrag = false;

		hitObj.SetActive(false);

		playGameCnt += 1;

		GameObject successEffClone = Instantiate(successEff, successEffTransforms[itemDestIndex].position, successEff.transform.rotation) as GameObject;
		successEffClone.SetActive(true);
		successSound.Play();

		StopScene(speakItemScenes[index]);
		speakItemScenes[index].SetActive(true);
		while(speakItemScenes[index].activeSelf)
		{
			yield return null;
		}
		
		if(playGameCnt < playGameNum)
		{
			ActivateTouch();
		}
		else
		{
			GameObject gameDoneEffClone = Instantiate(gameDoneEff, gameDoneEff.transform.position, gameDoneEff.transform.rotation) as GameObject;
			gameDoneEffClone.SetActive(true);
			gameDoneSound.Play();
			
			loopCnt += 1;
			playGameCnt = 0;
			if(loopCnt == loopNum)
			{
			    TrackPlayerInfo_EnglishLv03.EndGame(true);

				endScene.SetActive(true);
				gameObject.SetActive(false);
			}
			else
			{
				PlayTrainMoveScene();
			}
		}
		
		hitObj = null;
		itemDest = null;
	}
	
	/// <summary>
	/// Has no yield, so its whole body runs on the call: the item returns to hitObjOriginPos, and
	/// its collider and touch are re-enabled.
	/// </summary>
	IEnumerator ProceedGameFail()
	{
		isDrag = false;

		failSound.Play();

		ActivateTouch();

		hitObj.transform.position = hitObjOriginPos;

		hitObj.collider.enabled = true;

		hitObj = null;
		itemDest = null;
		return null;
	}

	/// <summary>
	/// Makes array.Length swaps between two random positions, which may be the same position; the
	/// array is changed in place.
	/// </summary>
	void ShuffleArray<T>(T[] array)
	{
		for(int i=0;i<array.Length;i++)
		{
			int firstValue = Random.Range(0, array.Length);
			int secondValue = Random.Range(0, array.Length);
			
			T temp = array[firstValue];
			array[firstValue] = array[secondValue];
			array[secondValue] = temp;
		}
	}
	
	void ActivateTouch()
	{
		SetIsTouchEnable();
		SetWaitCheckTimeNow();
		OnInduceEff();

		StartCoroutine("TwinkleItemsCoroutine");
	}
	
	/// <summary>
	/// Runs until DeactivateTouch stops it by name; every 0.35 * 2 = 0.7 s it restarts a ping-pong
	/// scale to 1.1 times each current-round item's original scale.
	/// </summary>
	IEnumerator TwinkleItemsCoroutine()
	{
		float twinkleScaleRatio = 1.1f;
		float twinkleScaleTime = 0.35f;
		
		while(true)
		{
			int arrayIndex = 0;
			
			for(int i=0;i<playGameNum;i++)
			{
				arrayIndex = playGameNum * loopCnt + i;
				iTween.ScaleTo(items[itemIndexes[arrayIndex]], iTween.Hash("scale", itemOriginLocalScales[itemIndexes[arrayIndex]] * twinkleScaleRatio, "time", twinkleScaleTime, "looptype", "pingpong", "easetype", "linear"));
			}
			scaleSound.Play();
			yield return new WaitForSeconds(twinkleScaleTime * 2f);
			yield return null;
		}
	}
	
	/// <summary>
	/// Each item is also set back to its stored scale, because stopping a tween can leave it
	/// partway through a pulse.
	/// </summary>
	void DeactivateTouch()
	{
		StopCoroutine("TwinkleItemsCoroutine");
		scaleSound.Stop();
		
		int arrayIndex = 0;
		for(int i=0;i<playGameNum;i++)
		{
			arrayIndex = playGameNum * loopCnt + i;
			iTween.Stop(items[itemIndexes[arrayIndex]]);
			items[itemIndexes[arrayIndex]].transform.localScale = itemOriginLocalScales[itemIndexes[arrayIndex]];
		}
		
		SetIsTouchDisable();
		SetWaitCheckTimeFloatMax();
		OffInduceEff();
	}
}
