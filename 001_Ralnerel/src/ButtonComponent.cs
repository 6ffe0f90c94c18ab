/*
 * Drives a button sprite on top of EventView. It shifts the sprite while pressed, recolors it when
 * enabled or disabled, and runs a looping idle scale or jelly tween through a
 * RalnerelButtonIdleAction it attaches to btnSprite. Enabling the object records the sprite's
 * resting position and color, then starts the idle tween. Pressing stops the tween, and releasing
 * or dragging out restarts it. The isAvailable flag, set by ButtonEnable and ButtonDisable, gates
 * click, press and drag-out handling before EventView's sounds and delegates run.
 */
using UnityEngine;

public class ButtonComponent : EventView {
	[SerializeField]
	protected GameObject btnSprite;
	[SerializeField]
	protected RalnerelButtonIdleAction.ButtonActionType actionType;

	protected RalnerelButtonIdleAction btnAction;

	[SerializeField]
	protected Color enableColor = Color.white;
	[SerializeField]
	protected Color disableColor = Color.gray;

	/// <summary>
	/// Resting local position of btnSprite, captured on enable. It is the base for the pressed
	/// offset and the value restored on release and on disable.
	/// </summary>
	protected Vector3 vDefault = Vector3.zero;
	protected bool isAvailable = true;

	void OnEnable() {
		OnBtnActived();
	}

	void OnDisable() {
		OnBtnDeActived();
	}

	public virtual void OnBtnActived(){
		if(btnSprite != null){
			vDefault = btnSprite.transform.localPosition;
			// The sprite's current color replaces the serialized enableColor here, so ButtonEnable
			// and deactivation restore whatever color the sprite had when enabled.
			if(btnSprite.GetComponent<UISprite>()!=null){
				enableColor = btnSprite.GetComponent<UISprite>().color;
			}
			if(actionType != RalnerelButtonIdleAction.ButtonActionType.None){
				// The idle component goes on btnSprite itself because its tween callbacks are sent
				// to that object.
				if(btnSprite.GetComponent<RalnerelButtonIdleAction>() == null){
					btnSprite.AddComponent<RalnerelButtonIdleAction>();
				}
				if(btnAction==null){
					btnAction = btnSprite.GetComponent<RalnerelButtonIdleAction>();
				}
				btnAction.StartScaleAction(btnSprite,actionType);
			}
		}
	}

	public virtual void OnBtnDeActived(){
		if(btnSprite != null){
			// Removes any pressed offset left if the object is disabled mid-press.
			btnSprite.transform.localPosition = vDefault;
			if(btnSprite.GetComponent<UISprite>()!=null){
				btnSprite.GetComponent<UISprite>().color = enableColor;
			}
			if(actionType != RalnerelButtonIdleAction.ButtonActionType.None){
				btnAction.StopAction();
			}
		}
	}

	protected override void BtnClick() {
		base.BtnClick();
	}

	protected override void BtnPress() {
		base.BtnPress();
		if(btnSprite != null){
			// Pressed look moves the sprite right 4 and down 4 from rest, e.g. (10,20,0) becomes
			// (14,16,0).
			btnSprite.transform.localPosition = new Vector3(vDefault.x + 4,vDefault.y - 4, vDefault.z);
		}
	}
	
	protected override void BtnRelease() {
		base.BtnRelease();
		if(btnSprite != null){
			btnSprite.transform.localPosition = new Vector3(vDefault.x,vDefault.y, vDefault.z);
		}
	}

	protected override void OnClick(){
		if(isAvailable == false){
			return;
		}
		base.OnClick();
		if(btnSprite != null && actionType != RalnerelButtonIdleAction.ButtonActionType.None){
			btnAction.StopAction();
		}
	}
	
	protected override void OnPress(bool pressed){
		if(btnSprite == null || !isAvailable){
			return;
		}
		base.OnPress(pressed);
		
		// The idle tween pauses while the button is held and resumes on release.
		if(pressed && btnSprite != null && actionType != RalnerelButtonIdleAction.ButtonActionType.None) {
			btnAction.StopAction();
		}else if(!pressed && btnSprite != null && actionType != RalnerelButtonIdleAction.ButtonActionType.None) {
			btnAction.StartScaleAction();
		}
	}

	protected override void OnDragOut () {
		if(isAvailable == false){
			return;
		}
		base.OnDragOut ();
		if(btnSprite != null && actionType != RalnerelButtonIdleAction.ButtonActionType.None) {
			btnAction.StartScaleAction();
		}
	}

	public UISprite ButtonEnable(){
		isAvailable = true;
		if(btnSprite != null && btnSprite.GetComponent<UISprite>()!=null){
			btnSprite.GetComponent<UISprite>().color = enableColor;
		}
		// Callers get the sprite so they can adjust it further, or null when no btnSprite is set.
		return btnSprite != null ? btnSprite.GetComponent<UISprite>() : null;
	}

	public UISprite ButtonDisable(){
		isAvailable = false;
		if(btnSprite != null && btnSprite.GetComponent<UISprite>()!=null){
			btnSprite.GetComponent<UISprite>().color = disableColor;
		}
		return btnSprite != null ? btnSprite.GetComponent<UISprite>() : null;
	}
	public void SetButtonColor(Color bColor){
		if(btnSprite != null && btnSprite.GetComponent<UISprite>()!=null){
			btnSprite.GetComponent<UISprite>().color = bColor;
		}
	}
	public void SetEnableButtonColor(Color eColor){
		enableColor = eColor;
	}
	public void SetDisableButtonColor(Color dColor){
		disableColor = dColor;
	}
}
