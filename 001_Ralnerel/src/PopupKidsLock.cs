/*
 * Colour-tap gate that asks the user to tap a randomly named colour. A correct tap counts down 3,
 * 2, 1, reports success through callBackResult and closes the popup. A wrong tap resets the
 * buttons so the user can try again. An adapter given to Setup is executed on every tap and
 * disposed when the popup closes.
 */
using UnityEngine;
using System.Collections;

public class PopupKidsLock : PopupComponent, IRalnerelCallbackEvent
{
	private RalnerelCallbackAdapter ralnerelCallbackAdapter;
	
	public delegate void KidsLockResult(bool isSuccess);
	public KidsLockResult callBackResult;

	public UILabel labelCount;
	public UILabel labelColor;

	public GameObject[] objColorArray;
	public string[] strColorKey;

	public string strColor = "Red";

	public int nColorIndex;
	public int nSelectIndex;

	private bool isClick;

	public override void ShowPopup ()
	{
		base.ShowPopup ();
		isClick = false;
		labelCount.gameObject.SetActive(false);

		PopupAnimationController.PopupAnimation(gameObject, 0);

		labelColor.text = PritevioPlatform.GetLocalizeManager().ReturnId("pop_kidslock_msg");

		// The upper bound of the integer Range is exclusive, so the colour index is 0, 1 or 2.
		nColorIndex = Random.Range(0, 3);

		switch (nColorIndex) {
		case 0:
				strColor = PritevioPlatform.GetLocalizeManager().ReturnId("red");
				break;
		case 1:
				strColor = PritevioPlatform.GetLocalizeManager().ReturnId("green");
				break;
		case 2:
				strColor = PritevioPlatform.GetLocalizeManager().ReturnId("purple");
				break;
		}

		// The localized message holds a [p0] slot that receives the colour name.
		labelColor.text = labelColor.text.Replace("[p0]",strColor);
	}

	public override void HidePopup ()
	{

	}
	
	public override void ClosePopup ()
	{
		base.ClosePopup ();		
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		isClick = false;
		labelCount.gameObject.SetActive(false);
		DispossCall ();
	}

	public void SelectColorButton(GameObject obj)
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		// Runs on every tap, even while a check is already in progress.
		EndCall ();

		// isClick blocks further taps until the check ends, so only one CheckKidsLock runs at a
		// time.
		if (!isClick)
		{
			isClick = true;

			iTween.ScaleTo(obj, iTween.Hash ("scale", Vector3.one * 0.9f, "time", 0.3f));

			for (int i = 0; i < objColorArray.Length; i ++) 
			{
				// The match is by position, so the first three buttons must follow the red, green,
				// purple order used in ShowPopup.
				if(obj.Equals(objColorArray[i]))
				{
					nSelectIndex = i;
					break;
				}
			}
		
			StartCoroutine ("CheckKidsLock");
		}
	}

	private IEnumerator CheckKidsLock()
	{
		yield return new WaitForSeconds (0.5f);

		if(nSelectIndex == nColorIndex)
		{
			labelCount.gameObject.SetActive(true);
			labelCount.text = "3";
			// Three steps of 0.7 seconds give about 2.1 seconds before the callback runs.
			yield return new WaitForSeconds(0.7f);
			
			labelCount.text = "2";
			yield return new WaitForSeconds(0.7f);
			
			labelCount.text = "1";
			yield return new WaitForSeconds(0.7f);
			
			labelCount.gameObject.SetActive(false);

			if(callBackResult != null)
				callBackResult(true);

			ClosePopup();
			PlatformUiCamera.Instance.UICameraSetActive(true);
		}
		else
		{
			DeselectColorButton();
		}

		// Restores the tapped button from its 0.9 press scale.
		objColorArray[nSelectIndex].transform.localScale = Vector3.one;
	}

	public void DeselectColorButton()
	{
		StopCoroutine ("CheckKidsLock");
		isClick = false;
		
		labelCount.text = "3";
		labelCount.gameObject.SetActive(false);
		
		for (int i = 0; i < objColorArray.Length; i ++) 
		{
			iTween.Stop(objColorArray[i]);
			objColorArray[i].transform.localScale = Vector3.one;
		}
	}

	void OnEnable()
	{
		for (int i = 0; i < objColorArray.Length; i ++) 
		{
			objColorArray[i].transform.localScale = Vector3.one;
		}		
	}

	public void Setup(RalnerelCallbackAdapter adapter)
	{
		ralnerelCallbackAdapter = adapter;
	}

	public void StartCall()
	{
	}

	public void EndCall()
	{
		if (this.ralnerelCallbackAdapter != null) 
		{
			this.ralnerelCallbackAdapter.ExcuteSystem();
		}
	}

	public void DispossCall()
	{
		if (this.ralnerelCallbackAdapter != null) 
		{
			// Setting the field to null makes a second call, and any later EndCall, do nothing.
			this.ralnerelCallbackAdapter.Disposs();
			this.ralnerelCallbackAdapter = null;
		}
	}


}
