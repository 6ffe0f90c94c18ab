/*
 * Sets the existing fe_blink clip to play once, blended on layer 10 over the lower layers, then
 * keeps replaying it.
 */
using UnityEngine;

public class Test1 : MonoBehaviour {
	
	//播放非普通动画
	
	float delay = 1f;
	
	// Use this for initialization
	void Start () {
		
		
		
		//原理就是把动画片段叠起来播放
		
		//首先在需要播放的层建一个空的动画片段
		//在脚本调用咋个空的动画片段
		
		AnimationState state = animation["fe_blink"];
		
		//指定图层
		state.layer = 10;
		//动作的叠加模式
		state.blendMode = AnimationBlendMode.Blend;
		//动作循环模式
		state.wrapMode = WrapMode.Once;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		delay -= Time.deltaTime;
		
		if(delay<=0)
		{
			animation.Play("fe_blink");
			// The next blink comes 0.5 to 2 seconds later; the first waits one second.
			delay = Random.Range(0.5f,2f);
		}
		
	}
}
