using UnityEngine;

public class ToastPopupComponent : MonoBehaviour, IRalnerelCallbackEvent
{
	private RalnerelCallbackAdapter ralnerelCallbackAdapter;

	public UILabel labelMessage;
	public float slowCloseTime = 0.5f;

	public virtual void SetMessage(string xmlId)
	{
		if (labelMessage == null)
			return;

		labelMessage.text = PritevioPlatform.GetLocalizeManager().ReturnId(xmlId);
	}

	public virtual void ShowPopup()
	{
		TweenGob();
	}

	public virtual void ClosePopup()
	{
		CancelInvoke("ClosePopup");
		gameObject.SetActive(false);

		EndCall();
		DispossCall();
	}

	// 잠시 후 닫힘
	public virtual void SlowClosePopup()
	{
		Invoke("ClosePopup", slowCloseTime);
	}

	public virtual void TweenGob()
	{
		iTween.Stop(gameObject);
		gameObject.transform.localScale = Vector3.one;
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
			this.ralnerelCallbackAdapter.Disposs();
			this.ralnerelCallbackAdapter = null;
		}
	}
}
