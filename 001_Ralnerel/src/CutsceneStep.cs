/*
 * One step of a cutscene: what a timeline note (Note.Step) does to its target when its time
 * comes. Moves and looks take the point from position, or the target's own place when it is
 * empty; actions on actors go to the target's ActorBase or ActorChar.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneStep
{
	public enum Action
	{
		MoveTo,
		JumpTo,
		LookAt,
		LoopAction,
		UniqueAction,
		Stop,
		SetActive,
		SendMessage,
		PlaySound
	}

	public Action action;
	public GameObject target;
	public Transform position;
	public float speed = 1f;
	public string actionName;	// UniqueAction 의 동작 이름, SendMessage 의 메시지 이름
	public int type;			// LoopAction 의 종류, UniqueAction 의 레이어
	public bool flag = true;	// LoopAction 켜기/끄기, SetActive 상태
}
