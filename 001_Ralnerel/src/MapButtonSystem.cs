/*
 * Tracks which stage button is selected on a map panel. Num0 to Num4 store an index, and
 * SelectButton shows the selected look on that button and the normal look on the rest.
 * StartGameButton hands the stage and the last selected button to
 * PlatformMapController.SaveClickButtonData.
 */
using UnityEngine;

public class MapButtonSystem : MonoBehaviour {
	public int stageNum;
	int number;
	int count;
	int checkInstance = 0;
	PlatformMapController pMc;
	GameObject[] buttonArray;
	public int lastSelectButtonNum;
	void OnEnable()
	{
		// The checkInstance guard caches the controller, and the buttons under child 0 then child
		// 1, only on the first enable.
		if(checkInstance == 0)
		{
			pMc = GameObject.Find("PlatformManager(Platform)").GetComponent<PlatformMapController>();	
			count = gameObject.transform.GetChild(0).GetChild(1).childCount;
			buttonArray = new GameObject[count];
			
			for(int i=0;i<count;i++)
			{
				buttonArray[i] = gameObject.transform.GetChild(0).GetChild(1).GetChild(i).gameObject;
			}
			checkInstance = 1;
		}

	}
	//버튼 언락시 섬네일 버튼도 켜준다
	public void UnLockThumbNail(int num)
	{
		buttonArray[num].transform.GetChild(2).gameObject.SetActive(false);
	}
	public void Num0()
	{
		number = 0;
	}
	public void Num1()
	{
		number = 1;
	}
	public void Num2()
	{
		number = 2;
	}
	public void Num3()
	{
		number = 3;
	}
	public void Num4()
	{
		number = 4;
	}
	// 버튼을 클릭할시 활성화될 부분
	public void StartGameButton()
	{
		pMc.SaveClickButtonData(stageNum, lastSelectButtonNum);

	}
	public void SelectButton()
	{		

		// An index outside the button count leaves every button in its normal look and
		// lastSelectButtonNum unchanged.
		for(int i=0;i<count;i++)
		{
			
			if(i == number)
			{				
				buttonArray[i].transform.GetChild(1).gameObject.SetActive(true);
				buttonArray[i].transform.GetChild(0).gameObject.SetActive(false);
				lastSelectButtonNum = i;
			}
			else
			{				
				buttonArray[i].transform.GetChild(1).gameObject.SetActive(false);
				buttonArray[i].transform.GetChild(0).gameObject.SetActive(true);
			}			
		}
	}
	public void InitializationButton()
	{
		
		for(int i=0;i<count;i++)
		{
			
			buttonArray[i].transform.GetChild(1).gameObject.SetActive(false);
			buttonArray[i].transform.GetChild(0).gameObject.SetActive(true);
		}
	}
}
