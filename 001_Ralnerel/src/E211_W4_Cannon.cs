/*
 * Aims and fires a cannon. SetTarget and SetBallObj take indexes as strings. LookTarget or
 * LookBase starts a turn that Update spreads over LookTime seconds. ShotAction plays the
 * animator's Action state, and ShotBall spawns the chosen ball at LoadedPoint and tweens it to the
 * target.
 */
using UnityEngine;

public class e211_W4_Cannon : MonoBehaviour {

	public GameObject CannonObj;
	public GameObject ActionObj;

	public GameObject[] BallObjs;
	public GameObject[] TargetObjs;

	public GameObject LoadedPoint;

	public float ActionType = 2f;

	public int TargetIndex = 0;
	public int BallIndex = 0;

	public float LookTime = 0.5f;
	float CheckTime = 0f;

	public float BallMoveTime = 1f;
	public string BallMoveEaseType = "easeInQuad";

	bool isMove = false;
	bool isShow = false;

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		if(isMove)
		{
			// CheckTime rises from 0 to 1 over LookTime seconds; with LookTime 0.5, it reaches 1
			// after half a second and the turn ends.
			CheckTime += Time.deltaTime/LookTime;

			// Both points use the cannon's height, so the cannon only turns sideways: Base lies
			// straight along z at the target's depth, and TargetPoint is at the target's x.
			Vector3 Base = new Vector3(CannonObj.transform.position.x,
                                       CannonObj.transform.position.y,
			                           TargetObjs[TargetIndex].transform.position.z);

			Vector3 TargetPoint = new Vector3(TargetObjs[TargetIndex].transform.position.x,
                                              CannonObj.transform.position.y,
			                                  TargetObjs[TargetIndex].transform.position.z);

			if(isShow)
			{
				CannonObj.transform.LookAt(Vector3.Lerp(Base, TargetPoint, CheckTime));
			}
			else
			{
				CannonObj.transform.LookAt(Vector3.Lerp(TargetPoint, Base, CheckTime));
			}

			if(CheckTime >= 1f)
			{
				isMove = false;
				CheckTime = 0f;
			}
		}
	}

	public void SetTarget(string strIndex)
	{
		// int.Parse throws on text that isn't an integer, so the message must carry a plain
		// number.
		TargetIndex = int.Parse(strIndex);
	}

	public void LookTarget()
	{
		isMove = true;
		isShow = true;
	}

	public void LookBase()
	{
		isMove = true;
		isShow = false;
	}

	public void ShotAction()
	{
		ActionObj.GetComponent<Animator>().SetFloat("ActionType", ActionType);
		ActionObj.GetComponent<Animator>().Play("Action");
	}

	public void SetBallObj(string strIndex)
	{
		BallIndex = int.Parse(strIndex);
	}

	public void ShotBall()
	{
		GameObject tempObj = Instantiate(BallObjs[BallIndex], 
		                                 LoadedPoint.transform.position,
		                                 BallObjs[BallIndex].transform.rotation) as GameObject;
		tempObj.SetActive(true);

		iTween.MoveTo(tempObj, iTween.Hash("position", TargetObjs[TargetIndex].transform.position,
		                                   "time", BallMoveTime,
		                                   "easetype", BallMoveEaseType));
	}
}
