/*
 * Plays a cutscene object. Enabling the object, Restart or StartAnim play its timeline from the
 * start: each note's step runs at the note's Time, counted in beats at bpm (60 bpm makes beats
 * seconds), in game time so a pause holds it. At endTime, or when the last note has ended if
 * endTime is 0, the object switches itself off; controllers that switched it on wait for that.
 * EndCutscene stops it at once: its sounds stop and the object switches off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CutsceneMgr : MonoBehaviour
{
	public float bpm = 60f;
	public Note[] notes;
	public float endTime = 0f;
	public bool bDisableOnEnd = true;

	void OnEnable()
	{
		Restart();
	}

	public void Restart()
	{
		StopCoroutine("PlayCutscene");
		StartCoroutine("PlayCutscene");
	}

	public void StartAnim()
	{
		Restart();
	}

	public void EndCutscene()
	{
		StopCoroutine("PlayCutscene");

		foreach(AudioSource sound in GetComponentsInChildren<AudioSource>())
			sound.Stop();

		gameObject.SetActive(false);
	}

	IEnumerator PlayCutscene()
	{
		List<Note> timeline = new List<Note>();
		if(notes != null)
		{
			foreach(Note note in notes)
			{
				if(note != null)
					timeline.Add(note);
			}
		}
		timeline.Sort((a, b) => a.Time.CompareTo(b.Time));

		float end = MyMath.BeatsToSeconds(endTime, bpm);
		bool endAtLastNote = endTime <= 0f;
		float elapsed = 0f;

		foreach(Note note in timeline)
		{
			float noteTime = MyMath.BeatsToSeconds(note.Time, bpm);
			while(elapsed < noteTime)
			{
				yield return null;
				elapsed += Time.deltaTime;
			}

			PlayStep(note.Step);

			if(endAtLastNote)
				end = Mathf.Max(end, noteTime + MyMath.BeatsToSeconds(note.Length, bpm));
		}

		while(elapsed < end)
		{
			yield return null;
			elapsed += Time.deltaTime;
		}

		if(bDisableOnEnd)
			gameObject.SetActive(false);
	}

	void PlayStep(CutsceneStep step)
	{
		if(step == null || step.target == null)
			return;

		GameObject target = step.target;
		Vector3 point = step.position != null ? step.position.position : target.transform.position;
		ActorBase actor = target.GetComponent<ActorBase>();
		ActorChar actorChar = actor as ActorChar;

		switch(step.action)
		{
			case CutsceneStep.Action.MoveTo:
				if(actor != null) actor.MoveTo(point, step.speed);
				break;
			case CutsceneStep.Action.JumpTo:
				if(actor != null) actor.JumpTo(point, step.speed);
				break;
			case CutsceneStep.Action.LookAt:
				if(actorChar != null) actorChar.LookAt(step.position, point, false);
				break;
			case CutsceneStep.Action.LoopAction:
				if(actor != null) actor.LoopAction(step.type, step.flag);
				break;
			case CutsceneStep.Action.UniqueAction:
				if(actorChar != null) actorChar.UniqueAction(step.actionName, step.type);
				break;
			case CutsceneStep.Action.Stop:
				if(actorChar != null) actorChar.Stop();
				break;
			case CutsceneStep.Action.SetActive:
				target.SetActive(step.flag);
				break;
			case CutsceneStep.Action.SendMessage:
				target.SendMessage(step.actionName, SendMessageOptions.DontRequireReceiver);
				break;
			case CutsceneStep.Action.PlaySound:
				if(target.audio != null) target.audio.Play();
				break;
		}
	}
}
