/*
 * Handles clicks inside the home world. Each click is raycast from cam and sorted three ways. The
 * star button plays a click sound and the zoom-in cutscene, then runs the GoToStarWorld coroutine.
 * The intro button starts the intro cutscene. Any other hit is looked up among the collection
 * buttons, and its cutscene plays only if no collection cutscene is still active. obj_CurrentScene
 * remembers the last collection cutscene started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller_HomeWorld : MonoBehaviour {
	
	public GameObject controller_Home;
	
	public Camera cam;
	
	public GameObject cutscene_GoToIntro;
	
	public GameObject cutscene_ZoomInStar;
	
	/// <summary>
	/// Paired by position with btn_Collections: the button at index i plays the cutscene at index
	/// i.
	/// </summary>
	public GameObject[] cutscenes_Collection;
	
	public Transform btn_GoToStar;

    public Transform btn_GoToIntro;
	
	public List<Transform> btn_Collections;
	
	public AudioSource sound_ButtionClick;
	
	
	private GameObject obj_CurrentScene;
	
	
	private void Start()
	{
		
	}
	
	
	// Update is called once per frame
	private void Update () {
	
		if ( Input.GetMouseButtonDown(0) && cam != null)
		{
			
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if ( Physics.Raycast(ray, out hit) )
			{
				Debug.Log ("if ( Physics.Raycast(ray, out hit) )");
				
				// Clicks during a frozen time scale are dropped.
				if (Time.timeScale == 0)
				{
					return;
				}
				
				
				if (hit.transform == btn_GoToStar)
				{
					sound_ButtionClick.Play();
					
					cutscene_ZoomInStar.SetActive(true);
					
					cutscene_ZoomInStar.SendMessage("Restart",SendMessageOptions.DontRequireReceiver);
					
					StartCoroutine("GoToStarWorld");
				}
				else if (hit.transform == btn_GoToIntro)
				{
					sound_ButtionClick.Play();
					
					cutscene_GoToIntro.SetActive(true);
				
					cutscene_GoToIntro.SendMessage("Restart",SendMessageOptions.DontRequireReceiver);
				}
				else if (obj_CurrentScene == null)
				{
					// A collection cutscene starts only when none has run yet or the last one has
					// deactivated itself.
					PlayCutSceneCollection(hit.transform);
				}
				else if ( !obj_CurrentScene.activeSelf )
				{
					PlayCutSceneCollection(hit.transform);
						
				}
				
				
			}
		}	
	}
	
	/// <summary>
	/// Linear search; a hit on anything not in btn_Collections does nothing and plays no sound.
	/// </summary>
	private void PlayCutSceneCollection(Transform temptranform)
	{
		
		int i = 0;
		foreach (Transform tran in btn_Collections)
		{
				if (temptranform == tran)
				{
					cutscenes_Collection[i].SetActive(true);
					cutscenes_Collection[i].SendMessage("Restart",SendMessageOptions.DontRequireReceiver);
					
					obj_CurrentScene = cutscenes_Collection[i];
					sound_ButtionClick.Play();
						
					break;
				}
			i++;
		}
		
		
		
	}
	
	/// <summary>
	/// Waits 1.5 s for the zoom-in, tells AppMgr to set its scene name, waits 0.4 s more, then asks
	/// controller_Home to run GoToStarWorld; without AppMgr it asks right after the first wait.
	/// </summary>
	private IEnumerator GoToStarWorld()
	{
		yield return new WaitForSeconds(1.5f);
		GameObject AppMgr = GameObject.FindWithTag("AppMgr");
		if (AppMgr != null)
		{
			AppMgr.SendMessage("SetSceneName",string.Empty,SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(0.4f);
			controller_Home.SendMessage("GoToStarWorld",SendMessageOptions.DontRequireReceiver);
			
		}
		else
		{
			controller_Home.SendMessage("GoToStarWorld",SendMessageOptions.DontRequireReceiver);
		}
		
		yield return null;
	}
	
}
