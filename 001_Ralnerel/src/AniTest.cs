/*
 * Each frame, logs the hash of the Animator's current layer-0 state, tagged Idle, Move or Rand
 * when the state matches that name. Update relies on the Animator that Start fetched.
 */
using UnityEngine;

public class AniTest : MonoBehaviour {
	
	//普通的动画组件
	
	//Animator 组件
	//可手动调动动画
	private Animator animator;
	
	
	// Use this for initialization
	void Start () {
		
		animator = this.GetComponent<Animator>();
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		string str = animator.GetCurrentAnimatorStateInfo(0).nameHash.ToString();
		
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))
			str += " Idle";
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Move"))
			str += " Move";
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("RandomIdle"))
			str += " Rand";
		Debug.Log(str);
		
		
	}
}
