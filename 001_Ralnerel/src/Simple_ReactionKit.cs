/*
 * When ActionStart runs, every object in targetObject pulses from its current scale to Amount and
 * back, repeatNum times, using iTween. Snd_reaction plays at the start of each pulse. Each half of
 * a pulse lasts time/2 seconds, so time 1 with repeatNum 3 takes 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class Simple_ReactionKit :MonoBehaviour
{
	
	
	public Type type ;
	public Vector3 Amount; 	//플레이 범위 w,y,z
	public float time; 		//움직이는 속도
	
	public iTween.EaseType easeType;	//이동 타입
	
	
	public GameObject[] targetObject;	//민감도 테스트 스크립트가 들어간 타겟오브젝트
	public bool isLocal;
	
	public Space space ; 
	
	public int repeatNum;
	
	public AudioSource Snd_reaction;
	
	void ActionStart()
	{
		for(int i=0;i<targetObject.Length;i++)
		{
			// Each target gets its own coroutine, so all targets pulse together.
			StartCoroutine("Scheduler_Action" , targetObject[i]);
		}
	}
	
	
	IEnumerator Scheduler_Action(GameObject target)
	{
		// The scale is captured before the first tween, so every return tween goes back to the
		// starting size.
		Vector3 OriginScale = target.transform.localScale;
		
		
		
		for(int i=0 ; i < repeatNum ; i++)
		{
			iTween.ScaleTo(target, iTween.Hash("scale", Amount, "time", time/2 , 
												 "easeType", easeType , 
												 
												 "isLocal", isLocal , "space" , space));	
			
			if(Snd_reaction != null) Snd_reaction.Play();
			
			// The wait matches the tween length, so the shrink starts only once the grow has
			// finished.
			yield return new WaitForSeconds(time/2);
			
			iTween.ScaleTo(target, iTween.Hash("scale", OriginScale, "time", time/2 , 
												 "easeType", easeType , 
												 
												 "isLocal", isLocal , "space" , space));	
			yield return new WaitForSeconds(time/2);
			
		}
		
		
		
	}
	void StopAction()
	{
		
	}
	
	
	void ResumeAction()
	{
		
	}
	
	void PauseAction()
	{
		
	}
	
	
	public enum Type {Move , Rotate , Scale} 
}
