/*
 * Runs a find-the-misfit game in one of four rooms chosen at random. Start picks the room,
 * activates up to gamePlayNum items whose parent name does not name that room, places them in the
 * room's slots and switches to the room's camera. Tapping one of them runs ProccedSuccess, which
 * moves it to the room's center slot and shows its success scene with its name drawn by OnGUI,
 * then moves it out and hides it. Touch stays off for that whole sequence and comes back through
 * StartGame; after gamePlayNum finds the end scene is shown, and CheckWaitTime pulses the
 * remaining items when the player is idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RemoveUnfitItemGameCon_E301_C4 : SHGameBase
{
	public GameObject[] items;
	public GameObject[] questionScenes;

	public GameObject gameDoneEff;

	public List<GameObject> findItemList = new List<GameObject>();

	public Transform[] bathroomItemTransforms;
	public Transform[] bedroomItemTransforms;
	public Transform[] kitchenroomItemTransforms;
	public Transform[] livingroomItemTransforms;
	
	public Transform[] bathroomItemOutTransforms;
	public Transform[] bedroomItemOutTransforms;
	public Transform[] kitchenroomItemOutTransforms;
	public Transform[] livingroomItemOutTransforms;

	public Transform bathroomItemCenTransform;
	public Transform bedroomItemCenTransform;
	public Transform kitchenroomItemCenTransform;
	public Transform livingroomItemCenTransform;
	
	public AudioSource scaleSound;
	public AudioSource itemMoveSound;
	public AudioSource successSound;
	public AudioSource gameDoneSound;

	public GUIStyle subtitleStyle = new GUIStyle();

	public Camera[] showCams;
	public Camera cam2D;
	public int[] itemIndexes;
	
	public float itemScaleRatio = 1.2f;
	public float itemMoveTime = 1.5f;
	public float itemScaleTime = 0.4f;
	public float itemRotation = 3f;

	private GameObject[] unfitItems;
	private Transform[] itemOutTransforms;
	private Transform itemCenTransform;
	
	private Vector3 hitObjSize = Vector3.zero;
	private Vector3[] unfitItemOriginLocalScales;
	
	private bool isShowSubtitle;
	
	private int gameMode;
	/// <summary>
	/// gameMode is drawn from 0 up to but not including this count, which matches the four
	/// GameMode_E301_C4 values.
	/// </summary>
	private int gameModeTotalNum = 4;
	private int gamePlayNum = 5;
	
	private enum GameMode_E301_C4
	{
		Bathroom,
		Bedroom,
		Kitchen,
		Livingroom
	}
	
	private int index;

	void Start()
	{
		// Font size follows screen height; on an 800-pixel-high screen it is 100.
		subtitleStyle.fontSize = Screen.height / 8;
		
		ShuffleArray(itemIndexes);

		gameMode = Random.Range(0, gameModeTotalNum);
		
		// Order matters here: unfitItems must exist before their scales are stored and before
		// PlaceUnfitItems positions them, and unfitItemOriginLocalScales[i] belongs to
		// unfitItems[i].
		unfitItems = GetRandomUnfitItems();
		unfitItemOriginLocalScales = GetItemLocalScales(unfitItems);
		itemOutTransforms = GetItemOutTransforms();
		itemCenTransform = GetItemCenTransform();
		PlaceUnfitItems();
		
		ActivateCam(showCams[gameMode]);
		
		startScene.SetActive(true);
	}

	void Update()
	{
		ControlInput();
		// A new CheckWaitTime coroutine starts every frame, and it does nothing unless the idle
		// time has run out.
		StartCoroutine("CheckWaitTime");
	}
	
	void ControlInput()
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
				
				for(index=0;index<unfitItems.Length;index++)
				{
					if(hitObj == unfitItems[index])
					{
						hitObjSize = hitObj.collider.bounds.size;
						StartCoroutine("ProccedSuccess");
						break;
					}
				}
			}
		}
	}
	
	IEnumerator ProccedSuccess()
	{
		StopGame();

		StopCoroutine("CheckWaitTime");
		StopScene(waitScenes);
		
		for(int i=0;i<unfitItems.Length;i++)
		{
			if(unfitItems[i].activeSelf)
			{
				iTween.Stop(unfitItems[i]);
				unfitItems[i].transform.localScale = unfitItemOriginLocalScales[i];
			}
		}
		
		GameObject successEffClone = Instantiate(successEff) as GameObject;
		// Takes the screen point at the top of the tapped item (its position plus half its
		// collider height) in the room camera. It then converts that point into the 2D camera's
		// world space at the depth the item has in that camera, so the effect appears above the
		// item.
		Vector3 pos = gameCam.WorldToScreenPoint(hitObj.transform.position + (hitObjSize.y * 0.5f * Vector3.up));
		pos = cam2D.ScreenToWorldPoint(new Vector3(pos.x, pos.y, cam2D.WorldToScreenPoint(hitObj.transform.position).z));
		successEffClone.transform.position = pos;
		successEffClone.SetActive(true);
		successSound.Play();

		hitObj.collider.enabled = false;
		iTween.MoveTo(hitObj, iTween.Hash("position", itemCenTransform.position, "time", itemMoveTime));
		yield return new WaitForSeconds(itemMoveTime);
		// index is searched over items here, not over unfitItems, because successScenes follows
		// the order of items.
		for(index=0;index<items.Length;index++)
		{
			if(hitObj == items[index])
			{
				successScenes[index].SetActive(true);
				break;
			}
		}
		
		isShowSubtitle = true;
		while(successScenes[index].activeSelf)
		{
			yield return null;
		}
		isShowSubtitle = false;
		
		int ranIndex = Random.Range(0, itemOutTransforms.Length);
		iTween.MoveTo(hitObj, iTween.Hash("position", itemOutTransforms[ranIndex].position, "time", itemMoveTime));
		// Every item except the one named "refrigerator" also turns by itemRotation around y while
		// it moves out.
		if(!hitObj.name.Equals("refrigerator"))
		{
			iTween.RotateBy(hitObj, iTween.Hash("y", itemRotation, "time", itemMoveTime, "easetype", iTween.EaseType.linear));
		}
		itemMoveSound.Play();
		
		// findItemList counts the finds, and the game ends once it holds gamePlayNum (5) items.
		findItemList.Add(hitObj);
		yield return new WaitForSeconds(itemMoveTime);
		yield return null;
		
		hitObj.SetActive(false);
		
		if(findItemList.Count == gamePlayNum)
		{
			gameDoneEff.SetActive(true);
			gameDoneSound.Play();

			endScene.SetActive(true);
			gameObject.SetActive(false);
		}
		else
		{
			StartGame();
		}
	}
	
	void OnGUI()
	{
		if(Time.timeScale == 0f)
		{
			return;
		}

		if(isShowSubtitle)
		{
			GUIContent subtitle = new GUIContent(hitObj.name);
			// The label is as wide as the name plus half a font size of padding and 1.2 font sizes
			// high, centred horizontally on the item. With font size 100 and a name 300 pixels
			// wide it is 350 by 120. The y value is flipped because GUI rows count from the top of
			// the screen.
			float subtitleWidth = subtitleStyle.CalcSize(subtitle).x + subtitleStyle.fontSize * 0.5f;
			float subtitleHeight = subtitleStyle.fontSize * 1.2f;
			float subtitleLeft = gameCam.WorldToScreenPoint(hitObj.transform.position).x - subtitleWidth * 0.5f;
			float subtitleTop = Screen.height - gameCam.WorldToScreenPoint(hitObj.transform.position + (Vector3.back * 0.5f * hitObjSize.z)).y - subtitleHeight * 0.5f;
			Rect subtitleRect = new Rect(subtitleLeft, subtitleTop, subtitleWidth, subtitleHeight);
			GUI.Label(subtitleRect, hitObj.name, subtitleStyle);
		}
	}
	
	private GameObject[] GetRandomUnfitItems()
	{
		List<GameObject> itemList = new List<GameObject>();
		
		for(int i=0;i<itemIndexes.Length;i++)
		{
			// Walks the shuffled indexes and keeps each item whose parent name does not contain
			// the room's word, activating every item it keeps. It stops at gamePlayNum, so the
			// shuffle decides which misfits appear, and it returns fewer if the indexes run out
			// first.
			switch(gameMode)
			{
			case (int) GameMode_E301_C4.Bathroom:
				if(!items[itemIndexes[i]].transform.parent.name.Contains("Bathroom"))
				{
					items[itemIndexes[i]].SetActive(true);
					itemList.Add(items[itemIndexes[i]]);
				}
				break;
			case (int) GameMode_E301_C4.Bedroom:
				if(!items[itemIndexes[i]].transform.parent.name.Contains("Bedroom"))
				{
					items[itemIndexes[i]].SetActive(true);
					itemList.Add(items[itemIndexes[i]]);
				}
				break;
			case (int) GameMode_E301_C4.Kitchen:
				if(!items[itemIndexes[i]].transform.parent.name.Contains("Kitchen"))
				{
					items[itemIndexes[i]].SetActive(true);
					itemList.Add(items[itemIndexes[i]]);
				}
				break;
			case (int) GameMode_E301_C4.Livingroom:
				if(!items[itemIndexes[i]].transform.parent.name.Contains("Livingroom"))
				{
					items[itemIndexes[i]].SetActive(true);
					itemList.Add(items[itemIndexes[i]]);
				}
				break;
			default:
				Debug.Log(gameMode);
				Debug.LogError("please, check gamemode");
				break;
			}
			
			if(itemList.Count == gamePlayNum)
			{
				break;
			}
		}
		
		return itemList.ToArray();
	}
	
	/// <summary>
	/// Returns null for a gameMode outside the four rooms.
	/// </summary>
	private Transform[] GetItemOutTransforms()
	{
		Transform[] targetArray = null;
		
		switch(gameMode)
		{
		case (int) GameMode_E301_C4.Bathroom:
			targetArray = bathroomItemOutTransforms;
			break;
		case (int) GameMode_E301_C4.Bedroom:
			targetArray = bedroomItemOutTransforms;
			break;
		case (int) GameMode_E301_C4.Kitchen:
			targetArray = kitchenroomItemOutTransforms;
			break;
		case (int) GameMode_E301_C4.Livingroom:
			targetArray = livingroomItemOutTransforms;
			break;
		default:
			break;
		}
		
		return targetArray;
	}
	
	/// <summary>
	/// Returns null for a gameMode outside the four rooms.
	/// </summary>
	private Transform GetItemCenTransform()
	{
		Transform targetTransform = null;
		
		switch(gameMode)
		{
		case (int) GameMode_E301_C4.Bathroom:
			targetTransform = bathroomItemCenTransform;
			break;
		case (int) GameMode_E301_C4.Bedroom:
			targetTransform = bedroomItemCenTransform;
			break;
		case (int) GameMode_E301_C4.Kitchen:
			targetTransform = kitchenroomItemCenTransform;
			break;
		case (int) GameMode_E301_C4.Livingroom:
			targetTransform = livingroomItemCenTransform;
			break;
		default:
			break;
		}
		
		return targetTransform;
	}
	
	private void PlaceUnfitItems()
	{
		Transform[] targetArray = null;
		
		switch(gameMode)
		{
		case (int) GameMode_E301_C4.Bathroom:
			targetArray = bathroomItemTransforms;
			break;
		case (int) GameMode_E301_C4.Bedroom:
			targetArray = bedroomItemTransforms;
			break;
		case (int) GameMode_E301_C4.Kitchen:
			targetArray = kitchenroomItemTransforms;
			break;
		case (int) GameMode_E301_C4.Livingroom:
			targetArray = livingroomItemTransforms;
			break;
		default:
			break;
		}
		
		// The i-th misfit goes to the i-th slot of the room, so the room's slot array needs at
		// least as many entries as unfitItems.
		for(int i=0;i<unfitItems.Length;i++)
		{
			unfitItems[i].transform.position = targetArray[i].position;
		}
	}
	
	/// <summary>
	/// Shows the object two levels above the chosen camera and hides the matching objects of the
	/// other cameras. The chosen camera becomes gameCam, which input and screen projection use.
	/// </summary>
	private void ActivateCam(Camera cam)
	{
		for(int i=0;i<showCams.Length;i++)
		{
			if(showCams[i] == cam)
			{
				showCams[i].transform.parent.parent.gameObject.SetActive(true);
				gameCam = showCams[i];
			}
			else
			{
				showCams[i].transform.parent.parent.gameObject.SetActive(false);
			}
		}
	}
	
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
	
	bool IsItemInArray<T>(T item, T[] array)
	{
		for(int i=0;i<array.Length;i++)
		{
			// Compares with EqualityComparer<T>.Default and returns false for an empty array.
			if(EqualityComparer<T>.Default.Equals(item, array[i]))
			{
				return true;
			}
		}
		
		return false;
	}
	
	IEnumerator CheckWaitTime()
	{
		// Pulses each still-active misfit once, out and back over itemScaleTime * 2 seconds, then
		// restores the stored scales. ProccedSuccess stops this coroutine by name and does the
		// same restoration itself in case a pulse was running.
		if(waitCheckTime + waitTime < Time.time)
		{
			SetWaitCheckTimeFloatMax();
			waitScenes[Random.Range(0, waitScenes.Length)].SetActive(true);
			
			for(int i=0;i<unfitItems.Length;i++)
			{
				if(unfitItems[i].activeSelf)
				{
					iTween.ScaleTo(unfitItems[i], iTween.Hash("scale", unfitItemOriginLocalScales[i] * itemScaleRatio, "time", itemScaleTime, "looptype", "pingpong"));
				}
			}
			scaleSound.Play();
			yield return new WaitForSeconds(itemScaleTime * 2f);
			yield return null;
			
			for(int i=0;i<unfitItems.Length;i++)
			{
				if(unfitItems[i].activeSelf)
				{
					iTween.Stop(unfitItems[i]);
					unfitItems[i].transform.localScale = unfitItemOriginLocalScales[i];
				}
			}
		}
	}
	
	private Vector3[] GetItemLocalScales(GameObject[] array)
	{
		List<Vector3> vector = new List<Vector3>();
		
		for(int i=0;i<array.Length;i++)
		{
			vector.Add(array[i].transform.localScale);
		}
		
		return vector.ToArray();
	}
	
	/// <summary>
	/// StartGame and StopGame are opposite halves: touch, the idle timer and the induce effect go
	/// on or off together.
	/// </summary>
	void StartGame()
	{
		SetIsTouchEnable();
		SetWaitCheckTimeNow();
		OnInduceEff();
	}
	
	void StopGame()
	{
		SetIsTouchDisable();
		SetWaitCheckTimeFloatMax();
		OffInduceEff();
	}
	
	void PlayQuestionScene()
	{
		questionScenes[gameMode].SetActive(true);
	}
}
