/*
 * A two-state toggle: isClick holds the state, onObj and offObj show it, and a tap flips the state
 * before passing the new value to the callback.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour
{
	public delegate void OnClickCallback(bool isOn);
	public OnClickCallback CallBackSelectButton;
	
	public bool isClick = false;
	
	public GameObject onObj;
	public GameObject offObj;
	
	public void OnClickSwitchButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		ChangeSwitchButton(!isClick);
		if(CallBackSelectButton != null)
			CallBackSelectButton(isClick);
	}
	
	public void ChangeSwitchButton(bool isOn)
	{
		isClick = isOn;
		
		onObj.SetActive(isClick);
		offObj.SetActive(!isClick);
	}
	
	void Start()
	{
	}
}
