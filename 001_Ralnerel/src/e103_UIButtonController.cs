/*
 * Lays out and animates the current quiz's answer buttons. SetExampleImg takes a quiz's example
 * images, shuffles them for Shuffle quizzes and places each on a two- or three-slot layout;
 * ShowButtons and HideButtons slide the whole UIObj between two markers with iTween.
 * StartBounceAction pulses each example's button repeatedly until StopBounceAction clears the
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class e103_UIButtonController : MonoBehaviour {

	public GameObject UIObj;
	public GameObject UIShowPosition;
	public GameObject UIHidePosition;
	
	public GameObject[] BtnPosition_Three_Array;
	public GameObject[] BtnPosition_Two_Array;
	
	public e103_Quiz.ExampleType QuizType;
	public List<GameObject> ExampleImg_List = new List<GameObject>();
	
	public bool isBounce = false;
	public float MoveTime = 0.5f;
	public float BounceScaleRate = 0.1f;
	public float BounceTime = 0.3f;
	public float BounceGap = 0.5f;
	
	public AudioSource BounceSound;

	// Use this for initialization
	void Start () {
		// The panel starts at the hidden marker until ShowButtons moves it in.
		UIObj.transform.position = UIHidePosition.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Sets the example image.
	/// </summary>
	/// <param name='objs'>
	/// Objs.
	/// </param>
	public void SetExampleImg(e103_Quiz.ExampleType QType,GameObject[] objs)
	{
		QuizType = QType;
		
		// The previous quiz's images are turned off before the list is replaced, so they do not
		// stay on screen.
		for(int i = 0; i < ExampleImg_List.Count; i++)
		{
			ExampleImg_List[i].SetActive(false);
		}
		
		ExampleImg_List.Clear();
		ExampleImg_List.AddRange(objs);
		
		for(int i = 0; i < ExampleImg_List.Count; i++)
		{
			ExampleImg_List[i].SetActive(true);
		}
		
		switch(QuizType)
		{
			case e103_Quiz.ExampleType.Shuffle:
				// Fisher-Yates shuffle: position i swaps with a random index from i to Count-1,
				// because the int form of Random.Range excludes its upper bound, so every order is
				// equally likely. Order quizzes keep the given order.
				for(int i = 0; i < ExampleImg_List.Count; i++)
				{
					int RanNum = Random.Range(i,ExampleImg_List.Count);
					GameObject TempObj = ExampleImg_List[i];
					
					ExampleImg_List[i] = ExampleImg_List[RanNum];
					ExampleImg_List[RanNum] = TempObj;
				}
			break;
			case e103_Quiz.ExampleType.Order:
			break;
		}
		
		for(int i = 0; i < ExampleImg_List.Count; i++)
		{
			ExampleImg_List[i].SetActive(true);
			
			// Three or more images use the three-slot layout and fewer use the two-slot one; the
			// chosen array needs an entry for each image. Example: 2 images go to
			// BtnPosition_Two_Array[0] and [1].
			if(ExampleImg_List.Count >= 3)
			{
				ExampleImg_List[i].transform.position = BtnPosition_Three_Array[i].transform.position;
			}
			else
			{
				ExampleImg_List[i].transform.position = BtnPosition_Two_Array[i].transform.position;
			}
		}
	}
	
	/// <summary>
	/// Shows the buttons.
	/// </summary>
	public void ShowButtons()
	{
		iTween.MoveTo(
									UIObj,
									iTween.Hash(
												"position",UIShowPosition.transform,
												"time",MoveTime,
												"easetype","linear"
												)
									);
	}
	
	/// <summary>
	/// Hides the buttons.
	/// </summary>
	public void HideButtons()
	{
		iTween.MoveTo(
									UIObj,
									iTween.Hash(
												"position",UIHidePosition.transform,
												"time",MoveTime,
												"easetype","linear"
												)
									);
	}
	
	/// <summary>
	/// Starts the bounce action.
	/// </summary>
	public void StartBounceAction()
	{
		isBounce = true;
		StartCoroutine("StartBounce");
	}
	
	/// <summary>
	/// Starts the bounce.
	/// </summary>
	/// <returns>
	/// The bounce.
	/// </returns>
	IEnumerator StartBounce()
	{
		// isBounce is checked once per cycle, so after StopBounceAction the loop ends at the next
		// check, and scale tweens already started still run to the end.
		while(isBounce)
		{
			for(int i = 0; i < ExampleImg_List.Count; i++)
			{
				BounceScaleUp(ExampleImg_List[i]);
			}
			// One cycle lasts BounceTime + BounceGap, 0.8 seconds with the defaults.
			yield return new WaitForSeconds(BounceTime + BounceGap);
		}
	}
	
	/// <summary>
	/// Bounces the scale up.
	/// </summary>
	private void BounceScaleUp(GameObject obj)
	{
		if(BounceSound != null)
		{
			BounceSound.PlayOneShot(BounceSound.clip);
		}
		
		// The example's BtnObj is scaled, not the example object itself.
		GameObject currentObj = obj.GetComponent<e103_Example>().BtnObj;
		
		// Grows the button by BounceScaleRate times its current scale over half of BounceTime,
		// then iTween calls BounceScaleDown on this object with the same example. Example: scale 1
		// and rate 0.1 add 0.1 over 0.15 seconds.
		iTween.ScaleAdd(currentObj,
												iTween.Hash(
												"amount",(currentObj.transform.localScale * BounceScaleRate),
												"time",BounceTime * 0.5f,
												"oncomplete","BounceScaleDown",
												"oncompletetarget",gameObject,
												"oncompleteparams",obj
												)
											);
	}
	
	/// <summary>
	/// Bounces the scale down.
	/// </summary>
	private void BounceScaleDown(GameObject obj)
	{		
		GameObject currentObj = obj.GetComponent<e103_Example>().BtnObj;
		
		// Subtracts the rate times the scale at this moment, over the other half of BounceTime.
		iTween.ScaleAdd(currentObj,
												iTween.Hash(
												"amount",(-currentObj.transform.localScale * BounceScaleRate),
												"time",BounceTime * 0.5f
												)
											);
	}
	
	/// <summary>
	/// Stops the bounce action.
	/// </summary>
	public void StopBounceAction()
	{
		isBounce = false;
	}
}
