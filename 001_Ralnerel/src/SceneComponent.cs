/*
 * Base class for screens driven by the scene manager: each one registers itself in Awake and
 * starts hidden. ShowScene and HideScene raise events that the manager handles, and the
 * tween-completion callbacks deactivate scenes that were hidden or moved back.
 */
using UnityEngine;

public class SceneComponent : MonoBehaviour 
{
	private void Awake(){
		Debug.Log("SceneComponent Test Awake");
		PritevioPlatform.GetSceneManager().RegisterScene(this);
		this.gameObject.SetActive(false);
	}

    public delegate void EventMethod(SceneComponent pScene);
    public event EventMethod OnEventShow;

	public delegate void EventHideMethod();
	public event EventHideMethod OnEventHide;

	public virtual void ShowScene()
    {
		OnEventShow(this);
    }

	public virtual void HideScene()
	{
		OnEventHide();
	}

    public virtual void MoveBackScene()
    {}
	
	public virtual void CompleteShowScene()
	{
		//tween이 끝났을시 호출
	}

	public virtual void CompleteMoveBackScene()
	{
		this.gameObject.SetActive(false);
	}

	public virtual void CompleteHideScene()
	{
		//tween이 끝났을시 호출
		this.gameObject.SetActive(false);
	}

}
