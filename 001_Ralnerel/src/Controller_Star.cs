/*
 * Moves the star with a linear iTween to a target point. The first move also starts CheckDistance,
 * which polls every 0.2 s. When the star is within 0.05 of the target, it waits 0.5 s and moves
 * once more to a random nearby point. bRePositionMode then keeps further MoveTo calls from
 * starting polling, and polling stops at the next arrival.
 */
using UnityEngine;
using System.Collections;

public class Controller_Star : MonoBehaviour {

	
	/// <summary>
	/// Cached in Start, so MoveTo must not be called before Start runs.
	/// </summary>
	private GameObject myGameObject;
	
	public bool bRePositionMode;
	
	private Vector3 posToGo;
	
	private float range_RePosition = 5.0f;
	
	// Use this for initialization
	private void Start () {
		
		myGameObject = gameObject;
		
		
	}
	
	private IEnumerator CheckDistance()
	{
		
		yield return new WaitForSeconds(0.2f);
		
		float distance = Mathf.Abs(Vector3.Distance(myGameObject.transform.position, posToGo));
		
		// On first arrival the star repositions; on the arrival after that the poll stops.
		if (distance < 0.05f)
		{
			yield return new WaitForSeconds(0.5f);
			
			if (!bRePositionMode)
			{
				RePositionStar(posToGo);
				bRePositionMode = true;
			}
			else
			{
				StopCoroutine("CheckDistance");
			}
			yield return null;
		}
		// Each poll restarts itself as a new coroutine under the same name, which lets
		// StopCoroutine("CheckDistance") end the chain.
		yield return StartCoroutine("CheckDistance");
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	
	
	public void MoveTo(Vector3 pos, float speed)
	{
		// Stops any running tween so the new target replaces it instead of competing.
		iTween.Stop(myGameObject);
		
		posToGo = pos;
		
		iTween.EaseType easeType = iTween.EaseType.linear; 

		// On completion iTween sends OnITweenComplete with the MoveTo action.
		Hashtable table = iTween.Hash("position", posToGo, "speed", speed, "oncomplete", "OnITweenComplete", "oncompleteparams", CutsceneStep.Action.MoveTo);
		table.Add("easetype", easeType);
		
		iTween.MoveTo(myGameObject, table);
		
		if (!bRePositionMode)
		{
			StartCoroutine("CheckDistance");
		}
		
	}
	
	
	
	private void RePositionStar(Vector3 pos)
	{
		
		// Offsets x and y by up to ±5; z stays unchanged.
		float x = pos.x + Random.Range(-range_RePosition, range_RePosition);
		float y = pos.y + Random.Range(-range_RePosition, range_RePosition);
		// Speed is rounded to a whole number from 5 to 8; a random 1.6 gives 6.6, rounded to 7.
		float speed = Mathf.Round(5 + Random.Range(0.0f, 3.0f));
		
		pos.x = x;
		pos.y = y;
		
		MoveTo(pos, speed);
		
	}
	
}
