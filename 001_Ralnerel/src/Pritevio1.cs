/*
 * Loads a looping idle clip and a play-once blink clip from Resources, starts the idle, then
 * replays the blink at random intervals.
 */
using UnityEngine;

public class Pritevio1 : MonoBehaviour {
	
	//一般的动画组件
	
	UnityEngine.Object[] objs;
	float delay = 1f;
	
	// Use this for initialization
	void Start () {
		UnityEngine.Object obj = Resources.Load("CharacterAnimation/PritevioAni/idle0");
		AnimationClip ac = (AnimationClip)obj;
		ac.wrapMode = WrapMode.Loop;
		animation.AddClip(ac,obj.name);
		animation.Play(obj.name);
		
		obj = Resources.Load("CharacterAnimation/PritevioAni/fe_blink");
		ac = (AnimationClip)obj;
		ac.wrapMode = WrapMode.Once;
		animation.AddClip(ac,obj.name);
		
		
	}
	
	// Update is called once per frame
	void Update () {
		delay -= Time.deltaTime;
		if(delay <= 0)
		{
			// Each later blink comes 0.5 to 5 seconds after the last; the first comes after one
			// second.
			delay = Random.Range(0.5f,5);
			animation["fe_blink"].layer = 1;
			animation.Play("fe_blink");
		}
	}
}
