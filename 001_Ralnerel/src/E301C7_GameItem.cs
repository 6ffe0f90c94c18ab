/*
 * Selectable item for the tap game. The controller reads index and bCorrect, and on success this
 * item shows its effect and plays the named animation after animationDelayTime seconds.
 */
using UnityEngine;

public class E301C7_GameItem : MonoBehaviour {

	public GameObject successEff;
	public Animation animationTarget;
	public string animationName;
	public int index;
	public bool bCorrect;
	public float animationDelayTime;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void SetSuccessStep() {
		successEff.SetActive (true);

		Invoke ("PlayAnimation", animationDelayTime);
	}

	void PlayAnimation() {
		animationTarget.Play (animationName);
	}
}
