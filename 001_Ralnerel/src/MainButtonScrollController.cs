/*
 * Drives the main stage-button row, which NGUI's UICenterOnChild keeps centred. Start collects the
 * buttons under the first child and numbers each one through MainSubjectButtonEvent. It also hooks
 * icChangeState to onCenter and ChangeButtonBG to onFinished. A centred button becomes centerGob:
 * its number goes to entryCon, its screen opens, it is raised 35 units and scaled to 1.2, and a
 * select sound plays. Its neighbours are shifted 100 units aside. lastGob remembers the previous
 * centre so that its lift, scale, spacing and screen can be undone before the new centre is
 * applied.
 */
using UnityEngine;

public class MainButtonScrollController : MonoBehaviour {
	public int subButtonCount;
	public GameObject[] subjectButtonArray;
	public GameObject grid;
	public UICenterOnChild centerOnChild;

	public ScreenController screenCon;
	PlatformAudio pfAudioCon;
	
	
	public GameObject centerGob;
	public GameObject lastGob;
	
	public int centerGobNum;
	public int lastGobGobNum;
	Vector3 origin;
	/// <summary>
	/// buttonNum bounds the spacing loops and is not set here, so it must not exceed
	/// subButtonCount.
	/// </summary>
	public int buttonNum;

	public EntryStageController entryCon;
	
	void Start () {
		
		screenCon = GameObject.Find("Screen").GetComponent<ScreenController>();
		pfAudioCon = GameObject.Find("PlatformUIController(Platform)").GetComponent<PlatformAudio>();
		
		// Only direct children of the first child count as buttons.
		subButtonCount = gameObject.transform.GetChild(0).childCount;
		
		subjectButtonArray = new GameObject[subButtonCount];
		

		
		for(int i = 0; i < subButtonCount; i++){
			subjectButtonArray[i] = gameObject.transform.GetChild(0).GetChild(i).gameObject;
			// Hierarchy order becomes the button number that is used for screens and for entryCon.
			subjectButtonArray[i].GetComponent<MainSubjectButtonEvent>().subjectButtonNum = i;	
		}
		
		grid = GameObject.Find("Grid");
		centerOnChild = grid.GetComponent<UICenterOnChild>();
		centerOnChild.onCenter = icChangeState;
		centerOnChild.onFinished = ChangeButtonBG;
	}
	

	
	/// <summary>
	/// On a button, child 1 is the highlight and child 0 the background. Both are shown for the
	/// centre and hidden for lastGob.
	/// </summary>
	public void ButtonActionChange(){

		Debug.Log("true");
		centerGob.transform.GetChild(1).gameObject.SetActive(true);	
	}
	
	public void ButtonActionChangeFalse(){

		Debug.Log("false");
		if(lastGob != null){
			lastGob.transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	public void ChangeButtonBG(){
		centerGob.transform.GetChild(0).gameObject.SetActive(true);
	}

	private void ButtonBGActiveFalse(){
		if(lastGob != null){
			lastGob.transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	
	public  void icChangeState(GameObject go){
		
		centerGob = go;
		// if null return
		if(centerGob == null){
			return;
		}
		
		MainSubjectButtonEvent centerObEventCon = centerGob.GetComponent<MainSubjectButtonEvent>();
		
		if(centerObEventCon == null)
		{
			// The centred object can be a child of the button, so the parent's component is used
			// instead.
			centerObEventCon = go.transform.parent.GetComponent<MainSubjectButtonEvent>();
		}
		
		centerGobNum = centerObEventCon.subjectButtonNum;
		entryCon.number = centerGobNum;
		
		ButtonBGActiveFalse();
		ButtonActionChangeFalse();
		ButtonActionChange();
		// First centring, so there is nothing to undo. Buttons below the centre's number move by
		// -100 and buttons above it by +100.
		if(lastGob == null){
			
			screenCon.OpenScreen(centerObEventCon.subjectButtonNum);
			
			origin = centerGob.transform.localPosition;
			centerGob.transform.localPosition = origin + new Vector3(0.0f, 35.0f, 0.0f);
			
			iTween.ScaleTo(centerGob.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.1f, "easetype", iTween.EaseType.easeInOutCirc, "looptype", iTween.LoopType.none));
			
			
			pfAudioCon.SetPlatformAudioList( PlatformAudio.platformAudioList.audio_14_PKG_select);
			pfAudioCon.PlaySound();
			lastGob = centerGob;
			
			for(int i = 0; i < buttonNum; i++){
				if(i < centerGobNum){
					Vector3 tempV = subjectButtonArray[i].transform.localPosition;
					subjectButtonArray[i].transform.localPosition = tempV + new Vector3(-100.0f,0, 0);
				}
				if(i > centerGobNum){
					Vector3 tempV = subjectButtonArray[i].transform.localPosition;
					subjectButtonArray[i].transform.localPosition = tempV + new Vector3(100.0f,0, 0);
					
				}
			}

		}else   if(centerGob != lastGob){
			// Centring the same button again changes nothing more. Otherwise the old centre is
			// lowered by 35, scaled back to 1, and the earlier shifts are adjusted.
			origin = lastGob.transform.localPosition;
			lastGob.transform.localPosition = origin + new Vector3(0.0f, -35.0f, 0.0f);
			
			iTween.ScaleTo(lastGob.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc, "looptype", iTween.LoopType.none));
			lastGobGobNum = lastGob.GetComponentInParent<MainSubjectButtonEvent>().subjectButtonNum;
			// Moving to a higher number, for example from 2 to 5: button 2 moves by +100 and
			// buttons 0 and 1 by +200. Higher buttons are left to the spread loop further down.
			if(lastGobGobNum < centerGobNum){
				for(int i = 0; i < buttonNum; i++){
					if(i <= lastGobGobNum){
					if(i == lastGobGobNum){
							Vector3 tempV = subjectButtonArray[i].transform.localPosition;
							subjectButtonArray[i].transform.localPosition = tempV + new Vector3(100.0f,0, 0);
						}else{
							Vector3 tempV = subjectButtonArray[i].transform.localPosition;
							subjectButtonArray[i].transform.localPosition = tempV + new Vector3(200.0f,0, 0);
						}
						
					}
				}
			}
			// Mirror case for a move to a lower number. The old centre moves by -100 and every
			// button above it by -200.
			if(lastGobGobNum > centerGobNum){
				for(int i = 0; i < buttonNum; i++){
					if(i >= lastGobGobNum){
						if(i == lastGobGobNum){
							Vector3 tempV = subjectButtonArray[i].transform.localPosition;
							subjectButtonArray[i].transform.localPosition = tempV + new Vector3(-100.0f,0, 0);
						}else{
							Vector3 tempV = subjectButtonArray[i].transform.localPosition;
							subjectButtonArray[i].transform.localPosition = tempV + new Vector3(-200.0f,0, 0);
						}
						
					}
				}
				
			}
			
			
			// The previous screen is hidden before the new one is shown.
			screenCon.CloseScreen(lastGobGobNum);
			
			origin = centerGob.transform.localPosition;
			centerGob.transform.localPosition = origin + new Vector3(0.0f, 35.0f, 0.0f);
			
			iTween.ScaleTo(centerGob.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.1f, "easetype", iTween.EaseType.easeInOutCirc, "looptype", iTween.LoopType.none));
			
			pfAudioCon.SetPlatformAudioList( PlatformAudio.platformAudioList.audio_14_PKG_select);
			pfAudioCon.PlaySound();
			lastGob = centerGob;
			
			centerGobNum = centerObEventCon.subjectButtonNum;
			screenCon.OpenScreen(centerGobNum);
			// Applies the spread around the new centre and also resets every other button's scale
			// to 1.
			for(int i = 0; i < buttonNum; i++){
				if(i < centerGobNum){
					Vector3 tempV = subjectButtonArray[i].transform.localPosition;
					subjectButtonArray[i].transform.localPosition = tempV + new Vector3(-100.0f,0, 0);
					iTween.ScaleTo(subjectButtonArray[i], iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.1f, "easetype", iTween.EaseType.easeInOutCirc, "looptype", iTween.LoopType.none));
				}
				if(i > centerGobNum){
					Vector3 tempV = subjectButtonArray[i].transform.localPosition;
					subjectButtonArray[i].transform.localPosition = tempV + new Vector3(100.0f,0, 0);
					iTween.ScaleTo(subjectButtonArray[i], iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.1f, "easetype", iTween.EaseType.easeInOutCirc, "looptype", iTween.LoopType.none));
					
				}
			}
			
		}
		
		
		
	}
	
	
}
