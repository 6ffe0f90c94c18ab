/*
 * Shows the movement effect whenever the ball's rigidbody has any velocity. It reports contacts
 * with any listed court or ground object through the game controller's bounce callback, passing
 * the object hit. Other contacts are ignored.
 */
using UnityEngine;

public class TennisBallCon_E301_G1 : MonoBehaviour 
{
	public TennisGameCon_E301_G1 tennisGameCon;
	public GameObject[] tennisCourts;
	public GameObject[] grounds;
	public GameObject tennisBallMoveEff;

	void Start () 
	{	

	}

	void Update () 
	{

	}

	void FixedUpdate ()
	{
		// This is an exact comparison, so even a tiny residual velocity keeps the effect on.
		if(rigidbody.velocity != Vector3.zero)
		{
			tennisBallMoveEff.SetActive(true);
		}
		else
		{
			tennisBallMoveEff.SetActive(false);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		for(int i = 0 ; i < tennisCourts.Length ; i++)
		{
			if(tennisCourts[i] == collision.gameObject)
			{
				tennisGameCon.tennisBallBounceCallBack.Invoke(collision.gameObject);
				// The return ensures one callback per contact, even if an object appears in both
				// arrays.
				return;
			}
		}

		for(int i = 0 ; i < grounds.Length ; i++)
		{
			if(grounds[i] == collision.gameObject)
			{
				tennisGameCon.tennisBallBounceCallBack.Invoke(collision.gameObject);
				return;
			}
		}
	}
}
