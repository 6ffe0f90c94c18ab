/*
 * Holds the per-item state and movements for balloons and obstacles. isObject marks a balloon
 * rather than an obstacle, isFind marks a collected balloon, and isMoving stops the creator from
 * restarting a movement already under way. The creator calls ItweenPingPong or ItweenForAirplane
 * as items near the camera and DisableTween once they fall behind, which clears isMoving again.
 */
using UnityEngine;

public class e211_w2_game3_ObjectCon : MonoBehaviour {
	
	public bool isObject;
	public bool isFind;
	
	public GameObject ui_null;
	public GameObject ui_color;
	
	public GameObject obstacleSound;
	
	public bool isMoving;
	
	public int tweenDurationMin;
	public int tweenDurationMax;
	public GameObject tweenObj;
	
	public float time_moveOut = 1;
	public float tweenValue = 0.1f;
	public float tweenForAirplane = 10;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {}
	
	void CheckUI()
	{
		// Only balloons switch their UI from the empty image to the coloured one.
		if(isObject)
		{
			ui_color.SetActive(true);
			ui_null.SetActive(false);
		}
	}
	
	void FindObject()
	{
		// Deactivating the object also makes the creator skip it when recycling.
		isFind = true;
		gameObject.SetActive(false);
		CheckUI();
	}
	
	void PassObject(bool pass)
	{
		isMoving = pass;
	}
	
	void ItweenPingPong()
	{
		isMoving = true;
		if(gameObject.GetComponent<TweenPosition>())
		{
			if(!gameObject.GetComponent<TweenPosition>().enabled)
			{
				gameObject.GetComponent<TweenPosition>().enabled = true;
			}
		
			// The bob range is tweenValue above and below the current position, e.g. y 1 with
			// tweenValue 0.1 moves between 1.1 and 0.9.
			Vector3 pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + tweenValue, gameObject.transform.position.z);
			gameObject.GetComponent<TweenPosition>().from = pos;
			pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - tweenValue, gameObject.transform.position.z);
			gameObject.GetComponent<TweenPosition>().to = pos;
		}
	}
	
	void ItweenForAirplane()
	{
		// Skips the move while an earlier one is still marked as running.
		if(isMoving)
			return;
		
		isMoving = true;
		// Integer Random.Range excludes the max, so tweenDurationMin 2 and tweenDurationMax 5 give
		// 2, 3 or 4 seconds.
		int tweenDuration = Random.Range(tweenDurationMin, tweenDurationMax);
		Vector3 pos = new Vector3(gameObject.transform.position.x - tweenForAirplane, gameObject.transform.position.y, gameObject.transform.position.z);
		iTween.MoveTo( gameObject, iTween.Hash( "position", pos, "time", tweenDuration, "delay", 0, "easeType", iTween.EaseType.easeInOutQuad) );
	}
	
	void TweenObjectDisable()
	{
		if(tweenObj != null)
			tweenObj.SetActive(false);
	}
	
	void DisableTween()
	{
		if(gameObject.GetComponent<TweenPosition>())
		{
			gameObject.GetComponent<TweenPosition>().enabled = false;
		}
		if(gameObject.GetComponent<iTween>())
		{
			iTween.Stop(gameObject);
		}
		
		// Clearing isMoving lets the creator start a movement again once the item comes back into
		// view.
		isMoving = false;
	}
	
	void ShowSound()
	{
		Vector3 pos = gameObject.transform.position;
		// Throws the item 5 units left or right at random and 10 units up.
		if(Random.Range(0,2) == 0)
			pos.x += 5;
		else
			pos.x -= 5;
		pos.y += 10;
		iTween.MoveTo( gameObject, iTween.Hash( "position", pos, "time", time_moveOut, "delay", 0, "easeType", iTween.EaseType.easeInOutQuad) );
		
		obstacleSound.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
}
