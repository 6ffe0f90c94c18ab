/*
 * Moves a cutscene or game actor over time. MoveTo walks the transform straight to a point at a
 * given speed in units per second. JumpTo flies it to a point on an arc of jumpHeight, taking
 * distance / speed seconds (at least minJumpTime); a walk that was under way goes on from where
 * the jump lands. Rotate sets the facing. LoopAction switches the Animator's looping action on
 * or off; the IdleLoopAction and PlayLoopAction messages switch it off or on and keep its type.
 * The PlayAction message (a hit) starts the Animator's "PlayAction" state over.
 * The Animator, when there is one, gets Speed while walking and Jump during a jump.
 */
using UnityEngine;
using System.Collections;

public class ActorBase : MonoBehaviour
{
	public float jumpHeight = 1.0f;
	public float minJumpTime = 0.3f;

	protected Animator animator;

	protected bool bMoving = false;
	protected bool bJumping = false;
	protected Vector3 movePosition;
	protected float moveSpeed;
	protected Vector3 jumpPosition;
	protected float jumpSpeed;

	public virtual void Awake()
	{
		animator = GetComponent<Animator>();
		if(animator == null)
			animator = GetComponentInChildren<Animator>();
	}

	public virtual void Update()
	{
		if(!bMoving || bJumping)
			return;

		transform.position = Vector3.MoveTowards(transform.position, movePosition, moveSpeed * Time.deltaTime);

		if(transform.position == movePosition)
			EndMove();
	}

	//------------------------------------------
	// 이동
	public virtual void MoveTo(Vector3 position, float speed)
	{
		movePosition = position;
		moveSpeed = speed;
		bMoving = true;

		if(animator != null)
			animator.SetFloat("Speed", speed);
	}

	protected virtual void EndMove()
	{
		bMoving = false;

		if(animator != null)
			animator.SetFloat("Speed", 0f);
	}

	//------------------------------------------
	// 점프
	public virtual void JumpTo(Vector3 position, float speed)
	{
		jumpPosition = position;
		jumpSpeed = speed;

		StopCoroutine("Jump");
		StartCoroutine("Jump");
	}

	IEnumerator Jump()
	{
		Vector3 start = transform.position;
		Vector3 end = jumpPosition;

		float duration = minJumpTime;
		if(jumpSpeed > 0f)
			duration = Mathf.Max(minJumpTime, Vector3.Distance(start, end) / jumpSpeed);

		bJumping = true;
		if(animator != null)
			animator.SetBool("Jump", true);

		float elapsed = 0f;
		while(elapsed < duration)
		{
			elapsed += Time.deltaTime;
			float t = Mathf.Clamp01(elapsed / duration);

			// Height follows 4t(1-t): 0 at both ends, jumpHeight halfway.
			Vector3 pos = Vector3.Lerp(start, end, t);
			pos.y += jumpHeight * 4f * t * (1f - t);
			transform.position = pos;

			yield return null;
		}

		transform.position = end;
		bJumping = false;
		if(animator != null)
			animator.SetBool("Jump", false);
	}

	//------------------------------------------
	// 회전 / 동작
	public virtual void Rotate(Vector3 eulerAngles)
	{
		transform.rotation = Quaternion.Euler(eulerAngles);
	}

	public virtual void LoopAction(int type, bool bLoop)
	{
		if(animator == null)
			return;

		animator.SetFloat("LoopActionType", type);
		animator.SetBool("LoopAction", bLoop);
	}

	public virtual void IdleLoopAction()
	{
		if(animator != null)
			animator.SetBool("LoopAction", false);
	}

	public virtual void PlayLoopAction()
	{
		if(animator != null)
			animator.SetBool("LoopAction", true);
	}

	public virtual void PlayAction()
	{
		if(animator != null)
			animator.Play("PlayAction", 0, 0f);
	}
}
