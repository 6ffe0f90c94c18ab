/*
 * A pull game. Pressing on dragPosition spawns a copy of dragFxObject that follows the pointer.
 * Reaching dragPosEnd while held activates the next cartMoveAction stage, turns on the pull sound
 * and disables touch until TimeCheck finishes. After three moves TimeCheck runs the end action;
 * otherwise it shows the restart guide and re-enables touch at once. Idle time is measured from
 * checkTime, which is reset on each press and on each held frame after a drag starts. Past
 * waitActionDelay, TimeCheck shows a random wait sound.
 */
using UnityEngine;
using System.Collections;

public class e206_w1_3_game_Controller : MonoBehaviour {
	
	public GameObject[] cartMoveAction;
	public GameObject[] waitSound;
	
	public GameObject pullDragSound;
	
	public GameObject endAction;	
	public GameObject guideReStart;
	public GameObject dragFxObject;

	public Camera cam;
	public bool isTouchEnable = false;
	public bool isTouchMove = false;
	
	public GameObject dragPosition;
	public GameObject dragPosEnd;
	private Ray ray;
	private RaycastHit hit;
	private GameObject hitObj;

	
	private int gameConunt = 0;
	private bool bGaemMoveDelay = false;
	private bool bTarget = false;
	
	public float waitActionDelay;
	private bool bWaitAction = false;

	private Plane objPlane;
    private GameObject target;
    private float distance;

	/// <summary>
	/// float.MaxValue keeps the idle check from firing until Start sets a real time.
	/// </summary>
	private float checkTime = float.MaxValue;


	void SetCheckTimeNow()
	{
		checkTime = Time.time;
	}
	
	void SetCheckTimeMax()
	{
		checkTime = float.MaxValue;
	}

	// Use this for initialization
	void Start () {
		isTouchEnable = true;
		SetCheckTimeNow();
	}
	
	// Update is called once per frame
	void Update () {

		if (isTouchEnable)
		{
			// Example: with checkTime 20 and waitActionDelay 4, a wait sound fires after Time.time
			// 24 unless a press or drag resets checkTime first.
			if (Time.time > checkTime + waitActionDelay)
			{
				bWaitAction = true;
				// Stopping before starting keeps a single TimeCheck loop.
				StopCoroutine("TimeCheck");
				StartCoroutine("TimeCheck");
				
				SetCheckTimeNow();
			}

		}
		else
		{
			SetCheckTimeNow();
		}


		if(Input.GetMouseButtonDown(0) && isTouchEnable) {
			
			Ray mousePos = cam.ScreenPointToRay(Input.mousePosition);
			// Cleared on every press, so a release counts as a success only if this press reached
			// the end.
			bTarget = false;

			if(Physics.Raycast(mousePos, out hit, 100)) {
				
				hitObj = hit.transform.gameObject;

				if(dragPosition.name == hitObj.name)
				{
					GameObject effObj = Instantiate(dragFxObject, hitObj.transform.position, Quaternion.identity) as GameObject;
					effObj.SetActive(true);
					target = effObj ;
					isTouchMove = true;
				}

			}
			// Any press, even one that misses, restarts the idle count.
			SetCheckTimeNow();
		}
		
		if(Input.GetMouseButton(0)) 
		{	
			Ray mousePos = cam.ScreenPointToRay(Input.mousePosition);

			if(target != null)
			{
				objPlane = new Plane(Vector3.up, target.transform.position);
				
				mousePos = cam.ScreenPointToRay(Input.mousePosition); // Move your cursor over the object that you created before and zoom in close to it
				
				objPlane.Raycast(mousePos, out distance);
				
				Vector3 PosVector = mousePos.GetPoint(distance);   
				
				// Keeps dragFxObject's local z. x and y come from the plane hit at the copy's
				// height.
				Vector3 dragPosVector = new Vector3(PosVector.x, PosVector.y, dragFxObject.transform.localPosition.z);
				
				target.transform.position = dragPosVector ;
			}
			
			if(isTouchMove) {
				if(Physics.Raycast(mousePos, out hit, 100)) {
					
					hitObj = hit.transform.gameObject;
					
					// Hovering over dragPosEnd while held completes the pull; no release is
					// needed.
					if(dragPosEnd.name == hitObj.name)
					{
						pullDragSound.SetActive(true);
						CartMoveAction();
						isTouchEnable = false;
						isTouchMove = false;
						bTarget = true;
					}
				}
				// Restarts the idle count on every held frame once a drag has started.
				SetCheckTimeNow();
			}
		}

		if(Input.GetMouseButtonUp(0))
		{
			// The end was not reached, so the effect copy is destroyed and dragging stops.
			if(bTarget == false)
			{
				if(target != null)
				{
					target.SetActive(false);
					Destroy(target);
				}
				isTouchMove = false;
			}
			else 
			{
				isTouchMove = false;
			}
		}
	}

	void CartMoveAction() {
		// gameConunt picks the stage to show and counts completed pulls, so three pulls use
		// indices 0 to 2.
		cartMoveAction[gameConunt].SetActive(true);
		gameConunt ++;
		bGaemMoveDelay = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	void GameEndAction() {
		Debug.Log("GameEndAction GameEndAction");
		endAction.SetActive(true);
	}
	
	void ReStartGuide() {
		guideReStart.SetActive(true);
	}
	
	void WaitAcitive (bool waitBool) {
		// Random.Range(0,2) picks one of the first two wait sounds.
		int rand = Random.Range(0, 2);
		waitSound[rand].SetActive(waitBool);
	}
	
	IEnumerator TimeCheck() 
	{
		while(true) 
		{
			if(bGaemMoveDelay) 
			{
				bGaemMoveDelay = false;
				// After a pull: 1.5 s, then the copy is removed; 0.7 s, then the pull sound is
				// turned off.
				yield return new WaitForSeconds(1.5f);
				if(target != null)
				{
					target.SetActive(false);
					Destroy(target);
				}
				yield return new WaitForSeconds(0.7f);
				pullDragSound.SetActive(false);
				
				// After the third pull the end action runs and touch stays disabled.
				if(gameConunt == 3) 
				{
					GameEndAction();
					if(target != null)
					{
						target.SetActive(false);
						Destroy(target);
					}
				}
				else 
				{
					ReStartGuide();
					isTouchEnable = true;
				}
			}
			else if (bWaitAction)
			{
				bWaitAction = false;
				WaitAcitive(true);
			}
			yield return 0;
		}
	}
}
