// Stand-in for the Mecanim locomotion sample helper: passes speed and direction on to the Animator's parameters.
using UnityEngine;

public class Locomotion
{
	private readonly Animator animator;

	public Locomotion(Animator animator)
	{
		this.animator = animator;
	}

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
