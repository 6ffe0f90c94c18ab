/*
 * Animates a dice roll and leaves the dice on a chosen face. DiceEvent starts a coroutine. For the
 * first half of diceMoveTime the dice scales up 1.2 times and moves to moveUp, while iTween spins
 * it whole turns for the full time. In the second half it scales back and returns to moveOrigin.
 * The coroutine then sets the rotation to the face from SetDiceNumber, hides tailEff and sends
 * CharMove to gameCon.
 */
using UnityEngine;
using System.Collections;

public class DiceController_e_lv3 : MonoBehaviour {

	public GameObject dice;
	public GameObject tailEff;
	public Transform moveUp;
	public GameObject gameCon;
	/// <summary>
	/// Point the dice returns to. Start takes it from the dice's position, and DicePosSet(Vector3)
	/// can replace it.
	/// </summary>
	private Vector3 moveOrigin;

	public float diceMoveTime = 2f;
	public int rotateX;
	public int rotateY;
	public int rotateZ;
	public int diceNum = 1;
	public iTween.EaseType diceRotateType;

	// Use this for initialization
	void Start () {
		dice = gameObject;
		DicePosSet ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DicePosSet()
	{
		moveOrigin = dice.transform.position;
	}

	void DicePosSet(Vector3 pos)
	{
		moveOrigin = pos;
	}

	void DiceEvent()
	{
		StartCoroutine("DiceEventStart");
	}

	IEnumerator DiceEventStart()
	{
		ITweenScaleUpTo (dice, 1.2f, diceMoveTime / 2, 0);
		ITweenMoveTo (dice, moveUp.transform.position, diceMoveTime / 2, 0);
		// Whole turns leave the orientation where it began, so SetDiceRotate alone decides the
		// final face.
		iTween.RotateAdd (dice, iTween.Hash ("x", 360f * rotateX, "y", 360f * rotateY, "z", 360f * rotateZ, "time", diceMoveTime, "delay", 0f, "easetype", diceRotateType));
		tailEff.SetActive (true);

		yield return new WaitForSeconds (diceMoveTime / 2);
		ITweenScaleDownTo (dice, 1.2f, diceMoveTime / 2, 0);
		ITweenMoveTo (dice, moveOrigin, diceMoveTime / 2, 0);
		// The extra 0.1 seconds lets the second-half tweens finish before the rotation is set.
		yield return new WaitForSeconds (diceMoveTime / 2 + 0.1f);
		SetDiceRotate ();
		tailEff.SetActive (false);
		gameCon.SendMessage ("CharMove");
	}

	public void ITweenScaleUpTo(GameObject v_obj, float v_scale, float v_time, float v_delay)
	{
		iTween.ScaleTo (v_obj, iTween.Hash ("scale", new Vector3 ((v_obj.transform.localScale.x * v_scale), (v_obj.transform.localScale.y * v_scale), (v_obj.transform.localScale.z * v_scale)), "time", v_time, "delay", v_delay));
	}

	public void ITweenScaleDownTo(GameObject v_obj, float v_scale, float v_time, float v_delay)
	{
		// Divides the scale current at call time, which undoes the scale-up: 1 becomes 1.2, then 1
		// again.
		iTween.ScaleTo (v_obj, iTween.Hash ("scale", new Vector3 ((v_obj.transform.localScale.x / v_scale), (v_obj.transform.localScale.y / v_scale), (v_obj.transform.localScale.z / v_scale)), "time", v_time, "delay", v_delay));
	}

	public void ITweenMoveTo (GameObject v_obj, Vector3 v_pos, float v_time, float v_delay)
	{
		iTween.MoveTo (v_obj, iTween.Hash ("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.linear));
	}

	public void SetDiceNumber(int num)
	{
		diceNum = num;
	}

	public void SetDiceRotate()
	{
		switch (diceNum)
		{
		case 1: 
			dice.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			break;
		case 2: 
			dice.transform.localRotation = Quaternion.Euler(new Vector3(270, 270, 0));
			break;
		case 3: 
			dice.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 270));
			break;
		case 4: 
			dice.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 90));
			break;
		case 5: 
			dice.transform.localRotation = Quaternion.Euler(new Vector3(90, 0 ,0));
			break;
		case 6: 
			dice.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 180));
			break;
		// Any other diceNum leaves the rotation as it is and only logs.
		default:
			Debug.Log("default::::: diceNum : " + diceNum);
			break;
		}	
	}

}
