/*
 * Runs one round of picking a path by tapping. OnEnable resets both actors, swaps the real and
 * fake balloons between two fixed spots and shows all children again. The right touch area depends
 * on this object's name: "touchArea01" for "choosePath01" and "choosePath03", and "touchArea02"
 * otherwise. A right pick shows correctScene and hides this object, while a wrong pick shows
 * wrongScene and hides only that touch area.
 */
using UnityEngine;

public class ChoosePath_107_C3 : MonoBehaviour 
{
	public Camera tempCamera = null;
	public ActorCam gameCamera_showPath = null;		// 평상시 후로에서 진행하는 카메라시점으로 보여주는 카메라 

	public GameObject correctScene;
	public GameObject wrongScene;
	public GameObject runningGame;

	public GameObject sayLastTime;


	public ActorChar pritevio = null;
	public ActorChar boots = null;
	public ActorObject balloon;
	public GameObject fake_balloon;
	
	public ActorChar bigRedChicken;


	// Use this for initialization
	void Start () {
	}


	void OnEnable()
	{
		
		if(bigRedChicken)
			bigRedChicken.LoopAction(5,false);
	
		
		gameCamera_showPath.gameObject.SetActive(true);
		
		Quaternion rotate = Quaternion.identity;
		rotate.eulerAngles = new Vector3(0f,95.14232f,0f);
		
		pritevio.transform.position = new Vector3(-16.34704f,-1.541387f,-15.36493f);
		pritevio.transform.rotation = rotate;
		
		boots.transform.position = new Vector3(-16.70124f,-1.541387f,-15.36493f);
		boots.transform.rotation = rotate;
	    
		if(gameObject.name == "choosePath01" || gameObject.name == "choosePath03")
		{
			balloon.transform.position = new Vector3(-11.93832f,-0.7577686f,-12.6003f);
			fake_balloon.transform.position = new Vector3(-12.98294f,-0.7577686f,-16.16568f);
		}
		else
		{
			balloon.transform.position = new Vector3(-12.98294f,-0.7577686f,-16.16568f);
			fake_balloon.transform.position = new Vector3(-11.93832f,-0.7577686f,-12.6003f);
		}
		
		// Activating every child again brings back touch areas that were hidden by wrong picks in
		// an earlier round.
		for(int i =0;i<transform.childCount;i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);
		}
		
		// On the round where executeThisScriptCnt equals 3, sayLastTime is shown, and Update
		// ignores taps for as long as it stays active.
		if(runningGame.GetComponent<RunningGame_107_C3>().executeThisScriptCnt == 3)
		{
			if(sayLastTime)
			sayLastTime.SetActive(true);
		}
	}


	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			if(sayLastTime.activeSelf == true)
				return;
			
			RaycastHit hit;
			Ray ray = tempCamera.ScreenPointToRay(Input.mousePosition); 
			if (Physics.Raycast(ray, out hit, 30.0f)) 
			{
				if(Time.timeScale == 0f)
				{
					return;
				}
				
				GameObject hitObject = hit.transform.gameObject;
				
				if(gameObject.name == "choosePath01" || gameObject.name == "choosePath03")	// 왼쪽 오른쪽 으로 정답 루트가 뒤바뀜 (잠깐의 오해)
				{	
					if(hitObject.name == "touchArea01")
					{	
						correctScene.SetActive(true);
						gameObject.SetActive(false);
					}
					else if(hitObject.name == "touchArea02")
					{	
						wrongScene.SetActive(true);
						// Hiding only the wrong area leaves the other one tappable, so the player
						// can try again in the same round.
						hitObject.SetActive(false);
					}
				}
				else
				{				
					if(hitObject.name == "touchArea01")
					{	
						wrongScene.SetActive(true);
						hitObject.SetActive(false);
					}
					else if(hitObject.name == "touchArea02")
					{	
						correctScene.SetActive(true);
						gameObject.SetActive(false);
					}
				}
			}
		}

	}
}
