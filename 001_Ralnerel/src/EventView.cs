/*
 * Turns press, release, click and drag-out messages into sound effects and inspector-assigned
 * EventDelegate lists. isPressed links a press to its release, so release delegates and the
 * release sound fire only when the press was not ended by a drag-out.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventView : RalnerelBaseView {
	[SerializeField]
	protected List<EventDelegate> onPress = new List<EventDelegate>();
	[SerializeField]
	protected List<EventDelegate> onRelease = new List<EventDelegate>();
	[SerializeField]
	protected List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField]
	protected RALNERELSoundPlayer.SoundName clickSound;
	[SerializeField]
	protected RALNERELSoundPlayer.SoundName pressSound;
	[SerializeField]
	protected RALNERELSoundPlayer.SoundName releaseSound;

	protected float executeDelayTime = 0;
	protected bool isPressed = false;
	// Use this for initialization
	void Start () {
	}

	protected virtual void OnClick(){
		// The click sound plays before the onClick delegates run.
		BtnClick();
		DelayClick();
	}

	protected virtual void OnPress(bool pressed){
		if(pressed){
			BtnPress();
			isPressed = true;
			EventDelegate.Execute(onPress);
		}else{
			// BtnRelease runs before isPressed is cleared so that ReleasePlaySound still sees the
			// press.
			BtnRelease();
			if(isPressed){
				isPressed = false;
				DelayRelease();
			}
		}
	}

	protected virtual void OnDragOut () {
		// Clearing the flag first means the following BtnRelease plays no release sound, and the
		// later release runs no onRelease delegates.
		isPressed = false;
		BtnRelease();
	}

	protected virtual void BtnClick(){
		ClickPlaySound();
	}
	
	protected virtual void BtnPress(){
		PressPlaySound();
	}
	
	protected virtual void BtnRelease(){
		ReleasePlaySound();
	}

	protected virtual void ClickPlaySound(){
		RALNERELSoundPlayer.PlaySoundEff(clickSound);
	}
	
	protected virtual void PressPlaySound(){
		RALNERELSoundPlayer.PlaySoundEff(pressSound);
	}
	
	protected virtual void ReleasePlaySound(){
		if(isPressed){
			RALNERELSoundPlayer.PlaySoundEff(releaseSound);
		}
	}

	
	private void DelayClick(){
		EventDelegate.Execute(onClick);
	}
	
	private void DelayRelease(){
		EventDelegate.Execute(onRelease);
	}
}
