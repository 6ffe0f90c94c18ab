using UnityEngine;

public class Con_AnimatorSpeed : MonoBehaviour 
{
    public float animatorSpeed;
    Animator currentAnimator;
	// Use this for initialization
	void Start () 
    {
        currentAnimator = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        currentAnimator.speed = animatorSpeed + 1;
	}
}
