/*
 * Runs the home scene. Start picks an entry object and finds the episode manager through the
 * "AppMgr" tag. From collection mode and chapter state it then decides which collection pieces,
 * colliders and star-pocket texture are shown. Each frame InputListener raycasts clicks from
 * targetCamera and starts either the star world (zoom-in cutscene) or the exit cutscene.
 * is_Open_Star and is_Open_Door stop the two from running together. Other objects call back
 * through the public switches: GoToHomeWorld on return, Set_Open to clear a flag, Get_Star to
 * record the star. PlayerPrefs key "Return Level1 Episode Index" at 999 or more selects the
 * zoom-out path and is then reset to 0.
 */
using UnityEngine;
using System.Collections;

public class Controller_HomeScene_new140207 : MonoBehaviour {
	
	/// <summary>
	/// Used as a PlayerPrefs key by Get_Star, which stores 1 under it.
	/// </summary>
	public string episodeName;
	/// <summary>
	/// Overwritten in Start when an "AppMgr"-tagged object exists; if it stays null, Start takes
	/// the no-manager branch and GoToHomeWorld skips its episode checks.
	/// </summary>
	public Mgr_Episode mgr_Episode;
	
	public GameObject obj_HomeWorld;
	public GameObject obj_StarWorld;
	public GameObject obj_CutScenes;
	
	public GameObject Enter_FromStarWorld;
	public GameObject Enter_FromChapter;
	
	public GameObject cutscene_ZoomOutStar;
	public GameObject cutscene_ZoomInStar;
	public GameObject cutscene_GoToIntro;
	
	
	public GameObject texture_StarPocket;
	public GameObject effect_StarPocket;
	
	
	
	/// <summary>
	/// Walked in step with mgr_Episode.checkSuccessCollections by a shared index, so element i of
	/// each array belongs to collection i.
	/// </summary>
	public GameObject[] obj_Collections;
    /// <summary>
    /// Disabled while pieces are revealed, then re-enabled only for collected items after a delay
    /// in Start.
    /// </summary>
    public GameObject[] obj_ColliderCollections;
	
	
	public GameObject Enter_StarBox;
	
	public GameObject touch_Effect;
	
	private RaycastHit hit;
	
	public Camera targetCamera;
	
	/// <summary>
	/// Gates clicks in InputListener; true from Start, then flipped by Set_On_Touch_Switch and
	/// Set_Off_Touch_Switch.
	/// </summary>
	private bool onTouch_Switch;
	
	/// <summary>
	/// The door and star flags must both be false before a click acts; a click sets one of them,
	/// and only Set_Open (or GoToHomeWorld for the star) clears it.
	/// </summary>
	private bool is_Open_Door;
	private bool is_Open_Star;
	
	// out door
	public GameObject cutscene_Out;
	
	/// <summary>
	/// A coroutine so the collection branches can wait 20 or 31 seconds before giving back
	/// colliders.
	/// </summary>
	private IEnumerator Start()
	{
		
		onTouch_Switch = true;
		
		is_Open_Star = false;
		is_Open_Door = false;
		
		// Both entry objects are chosen from the same PlayerPrefs value that later decides whether
		// the zoom-out cutscene plays.
		if (PlayerPrefs.GetInt("Return Level1 Episode Index") >= 999)
		{
				Enter_FromStarWorld.gameObject.SetActive(true);
		}
		else
		{
				Enter_FromChapter.gameObject.SetActive(true);
		}
		
		
		GameObject obj_Episode = GameObject.FindWithTag("AppMgr");
		if (obj_Episode != null)
		{
			mgr_Episode = obj_Episode.GetComponent<Mgr_Episode>();
		}

		
		if( mgr_Episode != null)
		{
                // Collection mode has four cases in order: every collection succeeded, chapter
                // just succeeded but not yet cleared, chapter already cleared, or none of these.
                if (mgr_Episode.bCollectionMode)
		        {
                    if (mgr_Episode.CheckSuccessCollection())
                    {

                        // i tracks the foreach position so checkSuccessCollections[i] refers to
                        // the same piece.
                        int i = 0;
                        foreach (GameObject collection in obj_Collections)
                        {
                            collection.SetActive(true);
                            if (mgr_Episode.checkSuccessCollections[i])
                            {
                                // Collected pieces are tinted grey at 0.8; uncollected ones keep
                                // their current material colour.
                                Color tempColor = collection.renderer.material.color;
                                tempColor.r = 0.8f;
                                tempColor.g = 0.8f;
                                tempColor.b = 0.8f;
                                tempColor.a = 1.0f;

                                collection.renderer.material.color = tempColor;

                            }

                            i += 1;

                        }
                        // All colliders go off first so no piece can be clicked while the reveal
                        // runs.
                        foreach (GameObject collider in obj_ColliderCollections)
                        {
                            collider.SetActive(false);

                        }

                        if (texture_StarPocket != null)
                        {
                            texture_StarPocket.SetActive(true);
                        }

                        // After 20 seconds only collected pieces get clicks back; for flags {true,
                        // false, true}, colliders 0 and 2 return and 1 stays off.
                        yield  return  new WaitForSeconds(20);

                        i = 0;
				        foreach( GameObject collider in obj_ColliderCollections )
				        {
					        if (mgr_Episode.checkSuccessCollections[i])
					        {
						        collider.SetActive(true);
					        }
					        i += 1;

				        }

                    }
                    else if (mgr_Episode.CheckSuccessChapter() && !mgr_Episode.bClearChapter)
                    {
                        // On the first visit after a chapter success every piece is painted black,
                        // without reference to what was collected.
                        foreach (GameObject collection in obj_Collections)
                        {
                            collection.SetActive(true);

                            Color tempColor = collection.renderer.material.color;
                            tempColor.r = 0.0f;
                            tempColor.g = 0.0f;
                            tempColor.b = 0.0f;
                            tempColor.a = 1.0f;

                            collection.renderer.material.color = tempColor;



                        }
                        foreach (GameObject collider in obj_ColliderCollections)
                        {
                            collider.SetActive(false);

                        }

                        if (texture_StarPocket != null)
                        {
                            texture_StarPocket.SetActive(true);
                        }

                        // Setting bClearChapter here routes later visits into the cleared branch
                        // below, and ResetSuccessChapter keeps this branch from repeating.
                        mgr_Episode.bClearChapter = true;

                        mgr_Episode.ResetSuccessChapter();


                    }
                    else if (mgr_Episode.bClearChapter)
                    {
                        int i = 0;
                        foreach (GameObject collection in obj_Collections)
                        {
                            collection.SetActive(true);

                            // Same grey-for-collected rule as above, but uncollected pieces are
                            // explicitly painted black.
                            if (mgr_Episode.checkSuccessCollections[i])
                            {
                                Color tempColor = collection.renderer.material.color;
                                tempColor.r = 0.8f;
                                tempColor.g = 0.8f;
                                tempColor.b = 0.8f;
                                tempColor.a = 1.0f;

                                collection.renderer.material.color = tempColor;
                            }
                            else
                            {
                                Color tempColor = collection.renderer.material.color;
                                tempColor.r = 0;
                                tempColor.g = 0;
                                tempColor.b = 0;
                                tempColor.a = 1.0f;

                                collection.renderer.material.color = tempColor;


                            }

                            i += 1;

                        }
                        foreach (GameObject collider in obj_ColliderCollections)
                        {
                            collider.SetActive(false);

                        }

                        if (texture_StarPocket != null)
                        {
                            texture_StarPocket.SetActive(true);
                        }

                        // Clears a chapter success reported again after the chapter was already
                        // cleared.
                        if (mgr_Episode.CheckSuccessChapter())
                        {
                            mgr_Episode.ResetSuccessChapter();
                        }

                        // Waits 31 seconds here, against 20 in the all-collected case, before
                        // collected pieces become clickable again.
                        yield return new WaitForSeconds(31);

                        i = 0;
                        foreach (GameObject collider in obj_ColliderCollections)
                        {
                            if (mgr_Episode.checkSuccessCollections[i])
                            {
                                collider.SetActive(true);
                            }
                            i += 1;

                        }

						// The friend meeting is checked only after colliders return, and only
						// once, since EnterFriend sets bMeetFriend.
						if (!mgr_Episode.bMeetFriend)
						{
							if (mgr_Episode.CheckNothingCollection())
							{
								EnterFriend();
							}
							
						}

                    }
                    else
                    {
                        // Neither success nor clear: either start the zoom-out cutscene or hide
                        // every piece and the star pocket.
                        if (PlayerPrefs.GetInt("Return Level1 Episode Index") >= 999)
                        {

                           

                                cutscene_ZoomOutStar.gameObject.SetActive(true);

                                // Reset to 0 so a later load of this scene takes the
                                // Enter_FromChapter path instead of replaying the zoom-out.
                                PlayerPrefs.SetInt("Return Level1 Episode Index", 0);
                            

                           

                        }
                        else
                        {

                            
                            foreach (GameObject collection in obj_Collections)
                            {
                                collection.SetActive(false);
                            }
                            foreach (GameObject collider in obj_ColliderCollections)
                            {
                                collider.SetActive(false);
                            }
                            if (texture_StarPocket != null)
                            {
                                texture_StarPocket.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // Outside collection mode only the star-pocket texture and chapter flags
                    // change; collection pieces and colliders keep their scene state.
                    if (mgr_Episode.CheckSuccessChapter() && !mgr_Episode.bClearChapter)
                    {
                        Debug.Log ("mgr_Episode.CheckSuccessChapter");
                        if (texture_StarPocket != null)
                        {
                            texture_StarPocket.SetActive(true);
                        }

                        mgr_Episode.bClearChapter = true;

                        Debug.Log ("mgr_Episode.bClearChapter = " + mgr_Episode.bClearChapter);
                        
                        mgr_Episode.ResetSuccessChapter();
                        
                        
                    }
                    else if (mgr_Episode.bClearChapter)
                    {
                        if (texture_StarPocket != null)
                        {
                            texture_StarPocket.SetActive(true);
                        }

                        if (mgr_Episode.CheckSuccessChapter())
                        {
                            mgr_Episode.ResetSuccessChapter();
                        }


                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("Return Level1 Episode Index") >= 999)
                        {
                                cutscene_ZoomOutStar.gameObject.SetActive(true);

                                PlayerPrefs.SetInt("Return Level1 Episode Index", 0);

                      
                        }
                        else
                        {
                            if (texture_StarPocket != null)
                            {
                                texture_StarPocket.SetActive(false);
                            }
                        }
                    }
                }
			
		}
		else
		{
			// Without a manager only the PlayerPrefs value is consulted, using the same zoom-out
			// or hide-all rule.
			if (PlayerPrefs.GetInt("Return Level1 Episode Index") >= 999)
			{
				
					cutscene_ZoomOutStar.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Return Level1 Episode Index", 0);
				
				
			}	
			else
			{
				foreach( GameObject collection in obj_Collections )
				{
					collection.SetActive(false);	
				}
				foreach( GameObject collider in obj_ColliderCollections )
				{
					collider.SetActive(false);
				
				}
				
				if (texture_StarPocket != null)
				{
					texture_StarPocket.SetActive(false);
				}
			}
		}
		
		
	}
	
	private void Update()
	{
	
		InputListener();
		
	}
	
	private void InputListener()
	{
		
		// Reacts to the left button (or first touch) only while the touch switch is on.
		if ( Input.GetMouseButtonDown(0) && onTouch_Switch )
		{
			Debug.Log ("Input.GetMouseButtonDown(0) && onTouch_Switch");
		
			Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			// Only colliders within 100 units of the camera count.
			if ( Physics.Raycast(ray, out hit, 100.0f) )
			{
				Debug.Log("hit.transform.gameObject.name = " + hit.transform.gameObject.name);

				// Clicks while time is frozen (Controller_Popup's pause sets timeScale to 0) are
				// ignored after the raycast.
				if (Time.timeScale == 0)
				{
					return;
				}
				
				// Targets are matched by GameObject name; both door names lead to the same case.
				switch (hit.transform.gameObject.name)
				{
					case "Enter_StarBox":
						Debug.Log ("DLA_item_star_pocket");
						
						if (!is_Open_Star && !is_Open_Door)
						{
							Set_Disable_touch_Effect();
							// The flag is set before GoToStarWorld so a second click during the
							// cutscene is refused.
							is_Open_Star = true;
							GoToStarWorld();
						}
						break;
					case "CheckBox_Door":
					case "homestart_door":
						Debug.Log ("homestart_door");
						if (!is_Open_Star && !is_Open_Door)
						{
							Set_Disable_touch_Effect();
							is_Open_Door = true;
							// is_Open_Door stays true afterwards, so no further door or star click
							// acts until Set_Open("door", false) is called.
							cutscene_Out.SetActive(true);
						}
						break;
					default:
						break;
				}
				
			}
					
		}
		
		
	}
	
	
	/// <summary>
	/// Turning the switch on or off also shows or hides touch_Effect.
	/// </summary>
	public void Set_On_Touch_Switch()
	{
		touch_Effect.SetActive(true);
		onTouch_Switch = true;
	}
	
	public void Set_Off_Touch_Switch()
	{
		touch_Effect.SetActive(false);
		onTouch_Switch = false;
	}
	
	public bool Get_Touch_Switch()
	{
		return onTouch_Switch;
	}
	
	public void Set_Enable_touch_Effect()
	{
		touch_Effect.SetActive(true);	
	}
	
	public void Set_Disable_touch_Effect()
	{
		touch_Effect.SetActive(false);	
	}
	
	
	
	
	/// <summary>
	/// Unknown keys are ignored here and read as false in Get_Open.
	/// </summary>
	public void Set_Open (string s, bool b )
	{
		switch (s)
		{
			case "door":
				is_Open_Door = b;
				break;
			case "star":
				is_Open_Star = b;
				break;
			default:
				break;
		}
	}
	
	public bool Get_Open (string s)
	{
		switch (s)
		{
			case "star":
				return is_Open_Star;
			case "door":
				return is_Open_Door;
			default:
				return false;
		}
	}
	
	
	/// <summary>
	/// Restores the home world from the star world and replays the zoom-out cutscene from its
	/// start. It runs the friend check and the one-time intro, then clears is_Open_Star so the star
	/// can be chosen again.
	/// </summary>
	public void GoToHomeWorld()
	{
		obj_HomeWorld.SetActive(true);
		obj_StarWorld.SetActive(false);
		obj_CutScenes.SetActive(true);
		cutscene_ZoomOutStar.gameObject.SetActive(true);
		cutscene_ZoomOutStar.SendMessage("Restart",SendMessageOptions.DontRequireReceiver);

		
		if (mgr_Episode != null)
		{
				if (mgr_Episode.bCollectionMode)
				{
					if (mgr_Episode.bClearChapter)
					{
						
						if (!mgr_Episode.bMeetFriend)
						{
							if (mgr_Episode.CheckNothingCollection())
							{
								EnterFriend();
							}
						}					
					}
				}
						
						
				// bFirstStarWorld makes the intro cutscene play on only the first return after a
				// chapter is cleared.
				if (mgr_Episode.bClearChapter && !mgr_Episode.bFirstStarWorld)
				{
					mgr_Episode.bFirstStarWorld = true;
					cutscene_GoToIntro.SetActive(true);
					cutscene_GoToIntro.SendMessage("Restart",SendMessageOptions.DontRequireReceiver);
				}					
						
		}


		is_Open_Star = false;

		// Invoke finds the method by name, so renaming Set_Enable_touch_Effect would silently stop
		// the effect from returning after 2 seconds.
		Invoke("Set_Enable_touch_Effect",2);

	}
	
	
	
	private void EnterFriend()
	{
		if (mgr_Episode != null)
		{
			mgr_Episode.bMeetFriend = true;//성운이와 만나는 순간임.
		}
	}
	
	
	/// <summary>
	/// Only starts the zoom-in cutscene and hides effect_StarPocket; obj_StarWorld is not switched
	/// on here.
	/// </summary>
	public void GoToStarWorld()
	{
		Debug.Log ("GoToStarWorld();");
		cutscene_ZoomInStar.gameObject.SetActive(true);
		
		cutscene_ZoomInStar.SendMessage("Restart",SendMessageOptions.DontRequireReceiver);

		effect_StarPocket.SetActive(false);
	}
	
	
	/// <summary>
	/// Start compares the stored value against 999 to choose the entry path.
	/// </summary>
	public void Set_ReturnEpisodeIndexNumber()
	{
		PlayerPrefs.SetInt("Return Level1 Episode Index", Application.loadedLevel );
	}
	
	
	public void Get_Star()
	{
		PlayerPrefs.SetInt(episodeName, 1);
		// Shows the star box that InputListener's "Enter_StarBox" case reacts to.
		Enter_StarBox.SetActive(true);
	}
	

}
