/*
 * Handles category selection on the entry screen. Each NumN button stores its category in number,
 * which also writes the static selectedNumber, and then opens that category's map popup or a
 * purchase popup. Opening a map hides the screen UI and the main UI and plays one of four map
 * tracks. Closing it restores them and restarts the main UI, the gimmick and the cloud gimmick.
 * Start reopens the map of World.index_Category straight away when that value is not -1.
 */
using UnityEngine;
using System.Collections;

public class EntryStageController : MonoBehaviour {

	int count;
	public GameObject[] mapPopupArray;
	int _number;

	/// <summary>
	/// Static copy of the last chosen category, kept in step by the number setter.
	/// </summary>
	public static int selectedNumber = 0;
	
	public int number {
		get{return _number;}
		set {
			selectedNumber = value;
			_number = value;
		}
	}
	GameObject mapPopup;
	
	public GameObject mainUI;
	public GameObject screenUI;
	
	public PlatformAudio pfAudioCon;
		
	void Awake()
	{
		// Overwrites any inspector value with the PlatformAudio on this same GameObject.
		pfAudioCon = gameObject.GetComponent<PlatformAudio>();
	}
	void Start () {
		if (World.index_Category != -1) {
			number = World.index_Category;
			screenUI.SetActive(false);
			mapPopupArray[number].SetActive(true);
			StartCoroutine("CheckOpenMap");
		}
	}
	
	public int tempRandomNum;
	
	/// <summary>
	/// Runs after Start opens a map. It hides screenUI again after 0.1 s, then after another second
	/// hides the main UI, stops the current sound and starts map music.
	/// </summary>
	IEnumerator CheckOpenMap()
	{
		yield return new WaitForSeconds(0.1f);
		
		screenUI.SetActive(false);
		
		yield return new WaitForSeconds(1f);
		
		mainUI.SetActive(false);
		pfAudioCon.StopSound();
		
		RandomMapSound();
	}
	
	public void OpenMap()
	{
		Debug.Log ("OpenMap");
		screenUI.SetActive(false);
		MainUIClose();
		pfAudioCon.StopSound();
		mapPopupArray[number].SetActive(true);
		RandomMapSound();
	}
	public void CloseMap()
	{
		mapPopupArray[number].SetActive(false);
		pfAudioCon.StopSound();
		screenUI.SetActive(true);
		MainUIRestart();
	}
	
	void MainUIRestart()
	{
		mainUI.SetActive(true);
		mainUI.transform.GetChild(0).gameObject.GetComponent<MainUIImageCon>().RestartMainUI();
		gameObject.GetComponent<GimmickController>().RestartGimmick();
		gameObject.GetComponent<CloudgimmickController>().StartCloudGimmick(); 
	}
	
	void MainUIClose()
	{
		gameObject.GetComponent<MainUIImageCon>().StopItweenAndCoroutine();
		gameObject.GetComponent<CloudgimmickController>().StopItweenAndAllCoroutine();
		gameObject.GetComponent<GimmickController>().EndGimmick();
		mainUI.SetActive(false);
	}
	
	void RandomMapSound()
	{
		// Random.Range with int arguments excludes the upper bound, so the value is 0 to 3 and
		// picks one of the four map tracks.
		tempRandomNum = Random.Range(0, 4);
		if(tempRandomNum == 0)
		{
			Debug.Log (tempRandomNum);
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_09_BGM_Map01);
			pfAudioCon.PlaySound();
		}
		else if(tempRandomNum == 1)
		{
			Debug.Log (tempRandomNum);
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_10_BGM_Map02);
			pfAudioCon.PlaySound();
		}
		else if(tempRandomNum == 2)
		{
			Debug.Log (tempRandomNum);
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_11_BGM_Map03);
			pfAudioCon.PlaySound();
		}
		else if(tempRandomNum == 3)
		{
			Debug.Log (tempRandomNum);
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_12_BGM_Map04);
			pfAudioCon.PlaySound();
		}
	}
	
	public GameObject purchasePopup;
	void ShowPurchasePopup()
	{
		purchasePopup.SetActive(true);
	}
	
	public void Num0()
	{
		number = 0;
		OpenMap();
	}
	/// <summary>
	/// Num1, Num3 and Num5 to Num10 set number but show the purchase popup instead of opening a
	/// map; Num11 only sets number.
	/// </summary>
	public void Num1()
	{
		number = 1;
		ShowPurchasePopup();
	}
	public void Num2()
	{
		number = 2;
		OpenMap();
	}
	public void Num3()
	{
		number = 3;
		ShowPurchasePopup();
	}
	public void Num4()
	{
		number = 4;
		OpenMap();
	}
	public void Num5()
	{
		number = 5;
		ShowPurchasePopup();
	}
	public void Num6()
	{
		number = 6;
		ShowPurchasePopup();
	}
	public void Num7()
	{
		number = 7;
		ShowPurchasePopup();
	}
	public void Num8()
	{
		number = 8;
		ShowPurchasePopup();
	}
	public void Num9()
	{
		number = 9;
		ShowPurchasePopup();
	}
	public void Num10()
	{
		number = 10;
		ShowPurchasePopup();
	}
	public void Num11()
	{
		number = 11;
	}
}
