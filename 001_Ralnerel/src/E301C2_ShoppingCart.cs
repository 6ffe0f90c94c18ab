/*
 * Moves the cart with iTween in one of two ways: to a given point, reporting arrival to controller
 * as ContainHitObject, or through nextMovePos, one point per call.
 */
using UnityEngine;

public class E301C2_ShoppingCart : MonoBehaviour {

	public GameObject cart;
	public Transform[] nextMovePos;
	public GameObject controller;
	public AudioSource moveSound;

	private int curPosIndex;

    /// <summary>
    /// 다음 지점으로 이동
    /// </summary>
	private void MoveNextPosition()
	{
		// Once every point has been used, further calls do nothing.
		if(curPosIndex >= nextMovePos.Length) return;
		moveSound.Play();
		iTween.MoveTo(cart, iTween.Hash("position", nextMovePos[curPosIndex].position, 
		                             "oncomplete", "MoveNextComplete", "oncompletetarget", this.gameObject));
		curPosIndex++;
	}

    /// <summary>
    /// 카트 이동
    /// </summary>
    /// <param name="pos">이동할 곳의 좌표</param>
	private void Move(Vector3 pos)
	{
        // oncompletetarget makes iTween call MoveComplete on this object when the tween ends.
        iTween.MoveTo(cart, iTween.Hash("position", pos, 
		                             "oncomplete", "MoveComplete", "oncompletetarget", this.gameObject));
	}

    /// <summary>
    /// 이동이 끝나면 액션 진행
    /// </summary>
	private void MoveComplete()
	{
		controller.SendMessage("ContainHitObject", SendMessageOptions.DontRequireReceiver);
	}

	private void MoveNextComplete()
	{

	}
}
