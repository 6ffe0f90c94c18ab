/*
 * Runs a tree-raising game in stages. A tutorial photon travels a random path and stops after 3
 * seconds with a touch hint beside it; tapping it flies it to photonDestinationPos, ends the
 * tutorial and starts photons spawning every 2 to 3 seconds. Each later tapped photon counts
 * toward photonTouchNum. Reaching that number locks input, destroys the photons still travelling
 * and stops spawning, and MakeSunShine then starts photonSuccessActionItem. Tapping rainCloud or
 * windCloud locks input and starts the matching success item. Taps are ignored until
 * SetIsTouchEnable sets isTouchEnable.
 */
using UnityEngine;
using System.Collections;

public class RaiseTreeGameCon_S106_C2 : MonoBehaviour {
	
	//photon의 경로를 순서대로 보유한 배열
	public Transform[] photonPath01;
	public Transform[] photonPath02;
	public Transform[] photonPath03;
	//salaman에게 도착하기 위한 목적지
	public Transform photonDestinationPos;
	//현재 photon이 움직일 path
	private Transform[] tempPath;
	
	public GameObject photon;
	public GameObject photonTouchEff;
	//튜토리얼에서 post를 위한 인듀스 이펙트
	public GameObject tutorialTouchInduceEff;
	
	public Transform photonClonesParent;
	//photon 클릭수
	public int photonTouchNum;
	/// <summary>
	/// Counts taps after the tutorial; the tutorial tap isn't counted.
	/// </summary>
	private int photonTouchCnt;
	
	//구름 게임 시작 알림 
	public GameObject windCloud;
	public GameObject rainCloud;
	
	public GameObject photonStartActionItem;
	public GameObject photonSuccessActionItem;
	public GameObject rainSuccessActionItem;
	public GameObject windSuccessActionItem;
	
	public GameObject reactionItem;
	public GameObject[] endActionItems;
	
	
	public Camera cam;
	
	private int loopCnt;
	private bool isTouchEnable;
	private bool isSuccessStarted;
	
	/// <summary>
	/// The latest tap's effect; each flight hands its own photon and effect to LandPhoton when it ends.
	/// </summary>
	private GameObject tempPhotonTouchEff;
	
	private bool isTutorial = true;
	
	private GameObject hitObj;
	
	public AudioSource photonTouchSound;
	
	private void Start()
	{
		photonTouchCnt = 0;
		photonStartActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonDown(0) && isTouchEnable)
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit, 100f))
			{
				hitObj = hit.transform.gameObject;
				
				// Matched by the name Instantiate gives a copy, so only spawned photons count, not
				// the template.
				if(hitObj.name == "photon(Clone)")
				{
					if(isTutorial)
					{
						tutorialTouchInduceEff.SetActive(false);
						
						photonTouchSound.Play();
						
						iTween.Stop(hitObj);
						tempPhotonTouchEff = Instantiate(photonTouchEff, photonTouchEff.transform.position, photonTouchEff.transform.rotation) as GameObject;
						// Detaching the photon from photonClonesParent keeps it out of the cleanup
						// loop, and turning off its collider stops it from being tapped again.
						hitObj.transform.parent = null;
						hitObj.collider.enabled = false;
						iTween.MoveTo(hitObj, iTween.Hash("position", photonDestinationPos,
														  "oncompletetarget", gameObject,
													  	  "oncomplete", "LandPhoton",
													  	  "oncompleteparams", new GameObject[] { hitObj, tempPhotonTouchEff }));
						
						// Its size doubles while it flies.
						iTween.ScaleBy(hitObj, iTween.Hash("amount", Vector3.one * 2f));
						reactionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						// The tutorial ends before CreatePhoton, so the new coroutine takes the
						// repeating spawn branch.
						TutorialOver();
						CreatePhoton();
					}
					else
					{
						photonTouchCnt++;
						
						// Taps after photonTouchNum is reached still raise the counter but do
						// nothing else.
						if(photonTouchCnt <= photonTouchNum)
						{
							
							photonTouchSound.Play();
							
							iTween.Stop(hitObj);
							tempPhotonTouchEff = Instantiate(photonTouchEff, photonTouchEff.transform.position, photonTouchEff.transform.rotation) as GameObject;
							hitObj.transform.parent = null;
							hitObj.collider.enabled = false;
							iTween.MoveTo(hitObj, iTween.Hash("position", photonDestinationPos,
															  "oncompletetarget", gameObject,
														  	  "oncomplete", "LandPhoton",
														  	  "oncompleteparams", new GameObject[] { hitObj, tempPhotonTouchEff }));
							
							iTween.ScaleBy(hitObj, iTween.Hash("amount", Vector3.one * 2f));
							reactionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							
							if(photonTouchCnt == photonTouchNum)
							{
								SetIsTouchDisable();
								
								// Destroy takes effect only at the end of the frame, so childCount
								// stays the same during the loop and each index names a different
								// child.
								for(int i = 0; i < photonClonesParent.childCount; i++)
								{
									Destroy(photonClonesParent.GetChild(i).gameObject);
								}
								
								// Stopping by name works because spawning was started with the
								// string form of StartCoroutine.
								StopCoroutine("CreatePhotonCoroutine");
							}
						}
					}
				}
				
				else if(hitObj == rainCloud)
				{
					SetIsTouchDisable();
					reactionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					rainSuccessActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				else if(hitObj == windCloud)
				{
					SetIsTouchDisable();
					reactionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					windSuccessActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	private void CreatePhoton()
	{
		StartCoroutine("CreatePhotonCoroutine");
	}
	
	
	private IEnumerator CreatePhotonCoroutine()
	{
		// With ints, Random.Range leaves out the upper bound, so n is 0, 1 or 2 and every case is
		// covered.
		int n = Random.Range(0, 3);
		
		switch(n)
		{
			case 0:
				tempPath = photonPath01;
				break;
				
			case 1:
				tempPath = photonPath02;
				break;
				
			case 2:
				tempPath = photonPath03;
				break;
		}
		
		GameObject tempPhoton = Instantiate(photon, tempPath[0].position, photon.transform.rotation) as GameObject;
		tempPhoton.transform.parent = photonClonesParent;
		// When a photon reaches the end of its path, DestroyObj removes it.
		iTween.MoveTo(tempPhoton, iTween.Hash("path", tempPath,
											  "speed", Random.Range(0.4f, 0.6f),
											  "easetype", "linear",
											  "oncompletetarget", gameObject,
											  "oncomplete", "DestroyObj",
										 	  "oncompleteparams", tempPhoton));
		// Spins continuously on z while it travels.
		iTween.RotateBy(tempPhoton, iTween.Hash("z", 1f,
											    "speed", 180f,
											    "easetype", "linear",
											    "looptype", "loop"));
		
		if(isTutorial)
		{
			// The tutorial photon can't be tapped until it halts at 3 seconds; the hint is then
			// placed 0.3 to the right of it and 0.3 below.
			tempPhoton.collider.enabled = false;
			yield return new WaitForSeconds(3f);
			iTween.Stop(tempPhoton);
			tempPhoton.collider.enabled = true;
			
			tutorialTouchInduceEff.transform.position = tempPhoton.transform.position;
			tutorialTouchInduceEff.transform.Translate(new Vector3(0.3f, -0.3f, 0f));
			tutorialTouchInduceEff.SetActive(true);
		}
		else
		{
			yield return new WaitForSeconds(Random.Range(2f, 3f));
			// Each pass schedules the next, so one chain keeps spawning photons until
			// StopCoroutine cuts it.
			CreatePhoton();
		}
	}
	
	private void DestroyObj(GameObject obj)
	{
		// Skips objects that have already been destroyed.
		if(obj != null)
		{
			Destroy(obj);
		}
	}
	
	private void SetIsTouchEnable()
	{
		isTouchEnable = true;
	}
	
	private void SetIsTouchDisable()
	{
		isTouchEnable = false;
	}
	
	/// <summary>
	/// The first two calls start endActionItems[0] and endActionItems[1]; later calls do nothing.
	/// </summary>
	private void CheckLoopCnt()
	{
		loopCnt++;
		
		switch(loopCnt)
		{
			case 1:
				endActionItems[0].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				break;
				
			case 2:
				endActionItems[1].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				break;
				
			default:
				break;
		}
	}
	
	private void TutorialOver()
	{
		isTutorial = false;
	}
	
	private void LandPhoton(GameObject[] pair)
	{
		hitObj = pair[0];
		tempPhotonTouchEff = pair[1];
		MakeSunShine();
	}
	
	private void MakeSunShine()
	{
		tempPhotonTouchEff.SetActive(true);
		hitObj.transform.parent = tempPhotonTouchEff.transform;
		
		// The success item starts once, when a flight lands while the count equals photonTouchNum.
		if(photonTouchCnt == photonTouchNum && !isSuccessStarted)
		{
			isSuccessStarted = true;
			photonSuccessActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
}
