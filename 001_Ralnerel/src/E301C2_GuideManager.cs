/*
 * Shows guide cutscenes for four categories in the order kitchen, living room, bedroom, bathroom,
 * each using the item randomItemIndex chose for it. A step index from 0 to 3 activates that
 * category's cutscene; any other index ends guide mode and activates gameStartScene. GuideStart
 * and GuideStop trigger their action items and book sounds around a guide.
 */
using UnityEngine;

public class E301C2_GuideManager : MonoBehaviour {

    public E301C2_RandomItemIndex randomItemIndex;
	
	public ActorChar book;
	public GameObject guideStartActionItem;
	public GameObject guideStopActionItem;
	
	public GameObject[] kitchenGuide;
	public GameObject[] livingroomGuide;
	public GameObject[] bedroomGuide;
	public GameObject[] bathroomGuide;
	
	public GameObject gameStartScene;
	public GameObject zoomInOutSound;
	public AudioSource bookOpenSound;
	public AudioSource bookCloseSound;
	
	private int playIndex;
	private int curItemIndex;
	private bool bGuideMode = true;

	private void AutoGuideStart()
	{
		// playIndex advances on each call, so successive calls play steps 0, 1, 2 and 3, the fifth
		// reaches the default case, and later calls do nothing.
		if( !bGuideMode ) return;
		PlayGuideCutsceneWithSound(playIndex++);
	}
	
	private void GuideStart()
	{
		guideStartActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		book.UniqueAction("Open", 1);
		bookOpenSound.Play();
	}

	private void GuideStop()
	{
		guideStopActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		bookCloseSound.Play();
	}
	
	/// <summary>
	/// 게임 시작 직전 사운드 붙여서 카메라 줌인 줌아웃 컷씬 재실행
	/// </summary>
	/// <param name="index">시작 스탭</param>
	private void PlayGuideCutsceneWithSound(int index)
	{
		// Same as PlayGuideCutscene, except that each step also activates zoomInOutSound.
		switch(index) {
		case 0: 
			// 현재 스탭에 맞는 가이드 컷씬 실행
			kitchenGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true);
			zoomInOutSound.SetActive(true); break;
		case 1: 
			livingroomGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true);
			zoomInOutSound.SetActive(true); break;
		case 2: 
			bedroomGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true);
			zoomInOutSound.SetActive(true); break;
		case 3: 
			bathroomGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true);
			zoomInOutSound.SetActive(true); break;
		default: 
			bGuideMode = false;
			gameStartScene.SetActive(true); break;
		}
	}

	/// <summary>
	/// 게임 시작 카메라 컷씬
	/// </summary>
	/// <param name="index">Index.</param>
	private void PlayGuideCutscene(int index)
	{
		switch(index) {
		case 0: 
			// 현재 스탭에 맞는 가이드 컷씬 실행
			kitchenGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true); break;
		case 1: livingroomGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true); break;
		case 2: bedroomGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true); break;
		case 3: bathroomGuide[randomItemIndex.GetItemIndexOf(index)].SetActive(true); break;
		default: 
			// Clearing bGuideMode here also stops AutoGuideStart.
			bGuideMode = false;
			gameStartScene.SetActive(true); break;
		}
	}
}
