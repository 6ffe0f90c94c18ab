/*
 * Ends a ball. SuccessObj or FailObj spawns the matching effect at the ball's position with the
 * effect prefab's own rotation, and both then destroy the ball.
 */
using UnityEngine;

public class e211_W4_Ball : MonoBehaviour {

	public GameObject BallObj;

	public GameObject Eff_Fail;
	public GameObject Eff_Success;

	// Use this for initialization
	void Start () {
		if(BallObj == null)
		{
			BallObj = gameObject;
		}
	}

	public void SuccessObj()
	{
		if(Eff_Success!=null)
		{
			GameObject tempObj = Instantiate(Eff_Success, BallObj.transform.position, Eff_Success.transform.rotation) as GameObject;
			tempObj.SetActive(true);
		}
		DestroyObj();
	}

	public void FailObj()
	{
		if(Eff_Fail != null)
		{
			GameObject tempObj = Instantiate(Eff_Fail, BallObj.transform.position, Eff_Fail.transform.rotation) as GameObject;
			tempObj.SetActive(true);
		}
		DestroyObj();
	}

	/// <summary>
	/// BallObj is this object unless another was assigned before Start.
	/// </summary>
	void DestroyObj()
	{
		Destroy(BallObj);
	}
}
