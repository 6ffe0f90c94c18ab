/*
 * Runs two timers for a gingerbread search game. An idle timer fires waitingActionItem every
 * waitingTime seconds while enabled. ActionStart launches TimeCheck, which waits delayTime each
 * time bActionStart is set. It then plays the appearance animation of a random gingerbread not yet
 * recorded, alternating the man and woman sets. SetCheckedIndex records found indices and hides
 * both animations for them. When the found count reaches gingerbreads.Length, ActionPlay stops the
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class Gingerbread_appear_event_129_C2 : MonoBehaviour
{
	/// <summary>
	/// 쿠키가 저장됨
	/// </summary>
	public GameObject[] gingerbreads;
	
	/// <summary>
	/// 쿠키가 등장할 때 실행되는 애니메이션(남자)
	/// </summary>
	public GameObject[] manAppearActionItem;
	
	/// <summary>
	/// 쿠키가 등장할 때 실행되는 애니메이션(여자)
	/// </summary>
	public GameObject[] womanAppearActionItem;
	
	/// <summary>
	/// 대기 시간이 지난 뒤에 실행되는 오브젝트
	/// </summary>
	public GameObject waitingActionItem;
	
	public float delayTime;
	
	public float waitingTime;
	
	private int[] checkedIndex;
	
	private int count;
	
	private bool bActionStart;
	
	private bool bTimerStart;
	
	public float limitTime;
	
	public Gingerbread_appear_event_129_C2 (){
		waitingTime = 5;
		bTimerStart = true;
		limitTime = 5f;
	}
	
	public virtual void Start (){
		// Only five indices can be recorded, so SetCheckedIndex may be called at most five times.
		checkedIndex = new int[5];
		// This overwrites the constructor's 5f, so waitingTime alone sets the first idle delay.
		limitTime = waitingTime;
	}
	
	public virtual void Update (){
		if (bTimerStart)
		{
			limitTime -= Time.deltaTime;
			if (limitTime < 0)
			{
				// Reloading the timer makes it repeat; waitingTime 5 fires about every five
				// seconds.
				limitTime = waitingTime;
				waitingActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void ActionStart (){
		bActionStart = true;
		StartCoroutine("TimeCheck");
	}
	
	public virtual IEnumerator TimeCheck (){
		while (true)
		{
			if (bActionStart)
			{
				bActionStart = false;
				// The flag is cleared before waiting, so a request made during the wait queues one
				// more play.
				yield return new WaitForSeconds(delayTime);
				ActionPlay();
			}
			yield return null;
		}
	}
	
	public virtual void ActionPlay (){
		if (count >= gingerbreads.Length)
		{
			EndAction();
			return ;
		}
		int rndValue = 0;
		bool isOverlap = true;
		// isOverlap stays true only when rndValue is not among the first count recorded indices.
		// The loop ends because fewer indices are recorded than exist, provided the recorded ones
		// are distinct.
		while (true)
		{
			rndValue = Random.Range(0, gingerbreads.Length);
			isOverlap = true;
			for (int i = 0; i < count; i++)
			{
				if (rndValue == checkedIndex[i])
				{
					isOverlap = false;
					break;
				}
			}
			if (isOverlap)
			{
				break;
			}
		}
		// An even count plays a man and an odd count plays a woman; after two finds, count 2 plays
		// a man.
		if (count % 2 == 0)
		{
			print("========== man");
			manAppearActionItem[rndValue].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			print("========== woman");
			womanAppearActionItem[rndValue].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void EndAction (){
		StopCoroutine("TimeCheck");
	}
	
	/// <summary>
	/// Both animation arrays are indexed like gingerbreads.
	/// </summary>
	public virtual void SetCheckedIndex ( int  index  ){
		checkedIndex[count] = index;
		count++;
		manAppearActionItem[index].SetActive(false);
		womanAppearActionItem[index].SetActive(false);
	}
	
	public virtual void TimerStart (){
		if (!bTimerStart)
		{
			return ;
		}
		bActionStart = true;
	}
	
	/// <summary>
	/// After TimerStop, TimerStart does nothing until TimerRestart.
	/// </summary>
	public virtual void TimerStop (){
		bActionStart = false;
		bTimerStart = false;
	}
	
	public virtual void TimerRestart (){
		bTimerStart = true;
		bActionStart = true;
		limitTime = waitingTime;
	}
	
}
