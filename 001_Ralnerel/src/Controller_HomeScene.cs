/*
 * Drives the home scene. At start it restores the star room state from preferences and finds the
 * episode manager through the AppMgr tag. From the manager's chapter and collection state it picks
 * one of four enter-home cutscenes, tints the collection objects and re-enables their colliders
 * only after a fixed wait. Each frame it raycasts the first mouse press against the star pocket,
 * door and letter box and starts the matching cutscene or letter. The open flags and the touch
 * switch are exposed through public setters, so other components can clear them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller_HomeScene : MonoBehaviour {

	/// <summary>
	/// Preference key for the star room state (0 hidden, 1 shown), and the prefix of the delivery
	/// duck key.
	/// </summary>
	public string episodeName;

	public Mgr_Episode mgr_Episode;
	public GameObject letterBox_Controller;
	public GameObject letter;
	public GameObject obj_HomeWorld;
	public GameObject obj_StarWorld;

	public GameObject obj_CutScenes;
	public GameObject scene_startDeliveryDuck;
	public GameObject cutscene_Type0_EnterHome;
	public GameObject cutscene_Type1_EnterHome;
	public GameObject cutscene_Type2_EnterHome;
	public GameObject cutscene_Type3_EnterHome;
	public GameObject cutscene_EnterFriend;
	public GameObject cutscene_ZoomOutStar;
	public GameObject cutscene_ZoomInStar;

	public GameObject cutscene_GoToIntro;

	public GameObject texture_StarPocket;
	public GameObject effect_StarPocket;

	/// <summary>
	/// Indexed in step with mgr_Episode.checkSuccessCollections, so that array must be at least as
	/// long as this one.
	/// </summary>
	public GameObject[] obj_Collections;
	/// <summary>
	/// Also indexed by checkSuccessCollections: collider i is re-enabled only when item i is
	/// collected.
	/// </summary>
	public GameObject[] obj_ColliderCollections;

	public GameObject starRoom_Star;

	public GameObject touch_Effect;

	private RaycastHit hit;
	public Camera targetCamera;

	/// <summary>
	/// Master gate for taps; Start sets it true, and Set_Off_Touch_Switch blocks all input.
	/// </summary>
	private bool onTouch_Switch;
	private bool is_Open_Door;
	private bool is_Open_Letter;
	private bool is_Open_Star;

	public GameObject cutscene_Out;

	// Use this for initialization
	IEnumerator Start () {
		onTouch_Switch = true;
		is_Open_Star = false;
		is_Open_Door = false;
		is_Open_Letter = false;

		if(touch_Effect == null) touch_Effect = (GameObject)Instantiate(Resources.Load("SceneDynamicData/Touch_Effects_Camera", typeof(GameObject)));

		// Requires a root object named CutScenes with a child Cutscene_WaitOut; the door tap
		// activates that child.
		if(cutscene_Out == null){
			GameObject cutscene = GameObject.Find("/CutScenes");
			Transform cutsceneTrans = cutscene.transform.FindChild("Cutscene_WaitOut");
			cutscene_Out = cutsceneTrans.gameObject;
		}

		if(targetCamera == null){
			targetCamera = Camera.main;
		}

		if(starRoom_Star != null){
			// A stored value other than 0 or 1 leaves the star's active state unchanged; a missing
			// key is created as 0.
			if(PlayerPrefs.HasKey(episodeName)){
				switch ( PlayerPrefs.GetInt(episodeName) )
				{
					case 0:
					starRoom_Star.SetActive(false);
					break;
					case 1:
					starRoom_Star.SetActive(true);
					break;
				}
			}else{
				PlayerPrefs.SetInt(episodeName, 0);
				starRoom_Star.SetActive(false);
			}
		}

		GameObject obj_Episode = GameObject.FindWithTag("AppMgr");

		if(obj_Episode != null){
			mgr_Episode = obj_Episode.GetComponent<Mgr_Episode>();
		}

		if(mgr_Episode != null){
			// The branch order matters: full collection first, then a newly completed chapter,
			// then an already cleared chapter, otherwise the default entry.
			if(mgr_Episode.bCollectionMode){
				if(mgr_Episode.CheckSuccessCollection()){
					int i = 0;
					foreach(GameObject collection in obj_Collections){
						collection.SetActive(true);
						// Collected items get a light grey tint (0.8), and the rest keep their
						// material color.
						if(mgr_Episode.checkSuccessCollections[i])
						{
							Color tempColor = collection.renderer.material.color;
							tempColor.r = 0.8f;
							tempColor.g = 0.8f;
							tempColor.b = 0.8f;
							tempColor.a = 1.0f;
							collection.renderer.material.color = tempColor;
						}
						i++;
					}

					foreach(GameObject collider in obj_ColliderCollections){
						collider.SetActive(false);
					}
					cutscene_Type3_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(true);
					}
					// Colliders stay off during this fixed wait, so no collection item can be
					// tapped until it ends.
					yield return new WaitForSeconds(20.0f);
					i = 0;
					foreach(GameObject collider in obj_ColliderCollections){
						if(mgr_Episode.checkSuccessCollections[i]){
							collider.SetActive(true);
						}
						i++;
					}

				}else if(mgr_Episode.CheckSuccessChapter() && !mgr_Episode.bClearChapter){
					foreach(GameObject collection in obj_Collections){
						collection.SetActive(true);
						Color tempColor = collection.renderer.material.color;
						tempColor.r = 0f;
						tempColor.g = 0f;
						tempColor.b = 0f;
						tempColor.a = 1f;
						collection.renderer.material.color = tempColor;
					}
					foreach(GameObject collider in obj_ColliderCollections){
						collider.SetActive(false);
					}
					cutscene_Type1_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(true);
					}
					// Setting bClearChapter sends later visits to the cleared-chapter branch
					// instead of replaying this one.
					mgr_Episode.bClearChapter = true;
					mgr_Episode.ResetSuccessChapter();

				}else if(mgr_Episode.bClearChapter){
					int i = 0;
					foreach(GameObject collection in obj_Collections){
						collection.SetActive(true);
						if(mgr_Episode.checkSuccessCollections[i])
						{
							Color tempColor = collection.renderer.material.color;
							tempColor.r = 0.8f;
							tempColor.g = 0.8f;
							tempColor.b = 0.8f;
							tempColor.a = 1f;
							collection.renderer.material.color = tempColor;
						}else{
							// In this branch, uncollected items turn black rather than keeping
							// their color.
							collection.renderer.material.color = Color.black;
						}
						i++;
					}

					foreach(GameObject collider in obj_ColliderCollections){
						collider.SetActive(false);
					}
					cutscene_Type2_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(true);
					}
					if(mgr_Episode.CheckSuccessChapter()){
						mgr_Episode.ResetSuccessChapter();
					}
					yield return new WaitForSeconds(31.0f);
					i = 0;
					foreach(GameObject collider in obj_ColliderCollections){
						if(mgr_Episode.checkSuccessCollections[i]){
							collider.SetActive(true);
						}
						i++;
					}
					// The friend cutscene runs at most once, after the wait, and only when
					// bMeetFriend is false and CheckNothingCollection is true.
					if(!mgr_Episode.bMeetFriend && mgr_Episode.CheckNothingCollection()){
						EnterFriend();
					}

				}else{
					cutscene_Type0_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(false);
					}
				}
			}else{
				// Outside collection mode the same cutscene choice is made, but collection objects
				// are left alone.
				if(mgr_Episode.CheckSuccessChapter() && !mgr_Episode.bClearChapter){
					Debug.Log("mgr_Episode.CheckSuccessChapter");
					cutscene_Type1_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(true);
					}
					mgr_Episode.bClearChapter = true;
					Debug.Log("mgr_Episode.bClearChapter = " + mgr_Episode.bClearChapter);
					mgr_Episode.ResetSuccessChapter();

				}else if(mgr_Episode.bClearChapter){
					cutscene_Type2_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(true);
					}
					if(mgr_Episode.CheckSuccessChapter()){
						mgr_Episode.ResetSuccessChapter();
					}

				}else{
					cutscene_Type0_EnterHome.SetActive(true);
					if(texture_StarPocket != null){
						texture_StarPocket.SetActive(false);
					}
				}
			}
		}else{
			// With no episode manager, all collection objects and colliders are hidden and the
			// default entry cutscene plays.
			foreach(GameObject collection in obj_Collections){
				collection.SetActive(false);
			}
			foreach(GameObject collider in obj_ColliderCollections){
				collider.SetActive(false);
			}
			cutscene_Type0_EnterHome.SetActive(true);
			if(texture_StarPocket != null){
				texture_StarPocket.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		InputListener();
	}

	void InputListener(){
		// Acts only on the press frame, while the switch is on and no letter is open.
		if(Input.GetMouseButtonDown(0) && onTouch_Switch && !is_Open_Letter){
			Debug.Log("Input.GetMouseButtonDown(0) && onTouch_Switch");
			Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100f)){
				// The pause check comes after the raycast, so taps made at time scale zero are
				// dropped.
				if(Time.timeScale == 0) return;
				// Matching is by object name, so renaming these scene objects stops their taps
				// from working.
				switch(hit.transform.gameObject.name){
					case "CheckBox_Star":
					case "DLA_item_star_pocket":
					Debug.Log("DLA_item_star_pocket");
					// Star and door exclude each other: once either flag is set, neither can open
					// until it is cleared.
					if(!is_Open_Star && !is_Open_Door){
						Set_Disable_touch_Effect();
						is_Open_Star = true;
						GoToStarWorld();
					}
					break;

					case "CheckBox_Door":
					case "homestart_door":
					Debug.Log("homestart_door");
					if(!is_Open_Star && !is_Open_Door){
						Set_Disable_touch_Effect();
						is_Open_Door = true;
						// Nothing in this class clears the door flag except Set_Open("door",
						// false).
						cutscene_Out.SetActive(true);
					}
					break;

					case "LetterBoxPrefabs_Level1":
						// The letter can open while the star is open. Once open, is_Open_Letter
						// blocks every tap until Set_Letter_Open(false) or Set_Open("letter",
						// false) is called.
						if(!is_Open_Door){
							letter.SetActive(true);
							is_Open_Letter = true;
							Set_Disable_touch_Effect();
						}
					break;
				}
			}
		} 
	}

	public void Set_On_Touch_Switch(){
		touch_Effect.SetActive(true);
		onTouch_Switch = true;
	}

	public void Set_Off_Touch_Switch(){
		touch_Effect.SetActive(false);
		onTouch_Switch = false;
	}

	public bool Get_Touch_Switch(){
		return onTouch_Switch;
	}

	public void Set_Enable_touch_Effect(){
		touch_Effect.SetActive(true);
	}

	public void Set_Disable_touch_Effect(){
		touch_Effect.SetActive(false);
	}

	/// <summary>
	/// Unknown keys are ignored; Get_Open returns false for them.
	/// </summary>
	public void Set_Open(string s, bool b){
		switch (s){
			case "door":
				is_Open_Door = b;
				break;
			case "star":
				is_Open_Star = b;
				break;
			case "letter":
				is_Open_Letter = b;
				break;
		}
	}

	public bool Get_Open(string s){
		switch (s){
			case "star":
				return is_Open_Star;
			case "door":
				return is_Open_Door;
			case "letter":
				return is_Open_Letter;
		}
		return false;
	}

	public void Set_Letter_Open(bool b){
		is_Open_Letter = b;
	}

	/// <summary>
	/// Switches the worlds back and replays the zoom-out cutscene. In collection mode it may start
	/// the friend cutscene. The first return after a chapter clear also plays the intro cutscene
	/// once. The touch effect comes back two seconds later.
	/// </summary>
	public void GoToHomeWorld(){
		obj_HomeWorld.SetActive(true);
		obj_StarWorld.SetActive(false);

		obj_CutScenes.SetActive(true);
		
		cutscene_ZoomOutStar.SetActive(true);
		// DontRequireReceiver avoids an error when the cutscene has no Restart handler.
		cutscene_ZoomOutStar.SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
		if(mgr_Episode != null){
			if(mgr_Episode.bCollectionMode){
				if(mgr_Episode.bClearChapter && !mgr_Episode.bMeetFriend && mgr_Episode.CheckNothingCollection()){
					EnterFriend();
				}
			}

			if(mgr_Episode.bClearChapter && !mgr_Episode.bFirstStarWorld){
				mgr_Episode.bFirstStarWorld = true;
				cutscene_GoToIntro.SetActive(true);
				cutscene_GoToIntro.SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Clearing only the star flag lets the door and the star pocket be tapped again.
		is_Open_Star = false;
		Invoke("Set_Enable_touch_Effect", 2.0f);
	}

	/// <summary>
	/// Turns off all four enter-home cutscenes so only the friend cutscene stays active. Setting
	/// bMeetFriend stops both callers from running it again.
	/// </summary>
	void EnterFriend(){
		cutscene_Type0_EnterHome.SetActive(false);
		cutscene_Type1_EnterHome.SetActive(false);
		cutscene_Type2_EnterHome.SetActive(false);
		cutscene_Type3_EnterHome.SetActive(false);
		cutscene_EnterFriend.SetActive(true);
		cutscene_EnterFriend.SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
		if(mgr_Episode != null){
			mgr_Episode.bMeetFriend = true;
		}
	}

	/// <summary>
	/// Only starts the zoom-in cutscene and hides the pocket effect; the worlds are not switched
	/// here.
	/// </summary>
	public void GoToStarWorld(){
		Debug.Log("GoToStarWorld();");
		cutscene_ZoomInStar.SetActive(true);
		cutscene_ZoomInStar.SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
		effect_StarPocket.SetActive(false);
	}

	/// <summary>
	/// Uses a per-episode key; for episodeName "E" it is "E_isShowDeliveryDuck". When the key is
	/// missing or at most 0, it is set to 1 and the delivery duck scene plays without turning on
	/// input. Later calls turn on the touch effect and the touch switch instead.
	/// </summary>
	public void isShow_DeliveryDuck(){
		string tempStr = episodeName.ToString() + "_isShowDeliveryDuck";
		int tempInt;
		if(PlayerPrefs.HasKey(tempStr)){
			tempInt = PlayerPrefs.GetInt(tempStr);
		}else{
			tempInt = 0;
		}

		if(tempInt <= 0)
		{
			PlayerPrefs.SetInt(tempStr, 1);
			scene_startDeliveryDuck.SetActive(true);
		}
		else
		{
			Set_Enable_touch_Effect();
			Set_On_Touch_Switch();
		}
	}

	/// <summary>
	/// Resetting the key to 0 makes the next isShow_DeliveryDuck call play the delivery duck scene
	/// again.
	/// </summary>
	public void isShow_DeliveryDuck_Restore(){
		string tempStr = episodeName.ToString() + "_isShowDeliveryDuck";
		PlayerPrefs.SetInt(tempStr, 0);

		Debug.Log("Success Restore data....");
	}
}
