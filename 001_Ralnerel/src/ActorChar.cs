/*
 * A character actor. Besides walking and jumping it turns to look at a target, catches (the
 * Catch flag of its Animator during the next jumps), switches its move type and plays a named
 * action. LookAt turns the body about the vertical axis toward the target transform or, without
 * one, the given position, at turnSpeed degrees per second; with bFollow it keeps facing the
 * target while it moves. MoveTo may name an object that gets "EndMove" on arrival.
 */
using UnityEngine;

public class ActorChar : ActorBase
{
	public float turnSpeed = 360f;

	Transform lookTarget;
	Vector3 lookPosition;
	bool bLooking = false;
	bool bLookFollow = false;

	GameObject endMoveReceiver;

	public bool useGravity
	{
		get { return rigidbody != null && rigidbody.useGravity; }
		set
		{
			if(rigidbody != null)
				rigidbody.useGravity = value;
		}
	}

	public override void Update()
	{
		base.Update();

		if(bLooking)
			TurnToLookPoint();
	}

	//------------------------------------------
	// 이동
	public void MoveTo(Vector3 position, float speed, GameObject receiver)
	{
		endMoveReceiver = receiver;
		MoveTo(position, speed);
	}

	protected override void EndMove()
	{
		base.EndMove();

		if(endMoveReceiver != null)
		{
			GameObject receiver = endMoveReceiver;
			endMoveReceiver = null;
			receiver.SendMessage("EndMove", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Stop()
	{
		StopCoroutine("Jump");
		bJumping = false;
		endMoveReceiver = null;

		if(bMoving)
			EndMove();

		if(animator != null)
			animator.SetBool("Jump", false);
	}

	//------------------------------------------
	// 바라보기
	public void LookAt(Transform target, Vector3 position)
	{
		LookAt(target, position, true);
	}

	public void LookAt(Transform target, Vector3 position, int follow)
	{
		LookAt(target, position, follow != 0);
	}

	public void LookAt(Transform target, Vector3 position, bool bFollow)
	{
		lookTarget = target;
		lookPosition = position;
		bLookFollow = bFollow;
		bLooking = true;
	}

	void TurnToLookPoint()
	{
		Vector3 point = lookTarget != null ? lookTarget.position : lookPosition;
		Vector3 dir = point - transform.position;
		dir.y = 0f;

		if(dir.sqrMagnitude < 0.0001f)
		{
			bLooking = bLookFollow;
			return;
		}

		Quaternion goal = Quaternion.LookRotation(dir);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, goal, turnSpeed * Time.deltaTime);

		if(!bLookFollow && Quaternion.Angle(transform.rotation, goal) < 0.5f)
			bLooking = false;
	}

	public override void Rotate(Vector3 eulerAngles)
	{
		bLooking = false;
		base.Rotate(eulerAngles);
	}

	//------------------------------------------
	// 동작
	public void SetCatching(bool bCatching)
	{
		if(animator != null)
			animator.SetBool("Catch", bCatching);
	}

	public void SetMoveType(float type)
	{
		if(animator != null)
			animator.SetFloat("MoveType", type);
	}

	public void UniqueAction(string actionName, int layer)
	{
		if(animator != null)
			animator.Play(actionName, layer, 0f);
	}
}
