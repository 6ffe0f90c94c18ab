/*
 * Exposes the popup, page modal, toast and alert controllers set in the inspector, and loads UI
 * prefabs from Resources on request. Popups, page modals, toasts and alerts are instantiated once
 * per name and cached in one shared dictionary. The dim, back and input blocks are instantiated
 * fresh on every call and belong to the caller. Clear destroys the cached instances, empties the
 * popup, page modal and toast controllers, and unloads unused assets.
 */
using System.Collections.Generic;
using UnityEngine;


public class RalnerelPopupManager : MonoBehaviour
{
	[SerializeField]
	private RalnerelPopupController ralnerelPopupController;
	[SerializeField]
	private RalnerelPageModalController ralnerelPageModalController;
	[SerializeField]
	private RalnerelToastController ralnerelToastController;
	[SerializeField]
	private RalnerelAlertController ralnerelAlertController;

	public RalnerelPopupController RalnerelPopupController
	{
		get { return ralnerelPopupController; }
	}

	public RalnerelPageModalController RalnerelPageModalController
	{
		get { return ralnerelPageModalController; }
	}

	public RalnerelToastController RalnerelToastController
	{
		get { return ralnerelToastController; }
	}

	public RalnerelAlertController RalnerelAlertController
	{
		get { return ralnerelAlertController; }
	}

	private GameObject _instance;

	/// <summary>
	/// One cache serves all categories and is keyed only by name, so a toast and a popup with the
	/// same name share whichever instance was created first.
	/// </summary>
	private Dictionary<string, GameObject> popupBundle = new Dictionary<string, GameObject>();


	void Start()
	{

	}

	public RalnerelPopupController GetRalnerelPopupController()
	{
		return ralnerelPopupController;
	}

	public RalnerelPageModalController GetRalnerelPageModalController()
	{
		return ralnerelPageModalController;
	}

	public RalnerelToastController GetRalnerelToastController()
	{
		return ralnerelToastController;
	}

	public RalnerelAlertController GetRalnerelAlertController()
	{
		return ralnerelAlertController;
	}

	public void Clear()
	{
		// Cached instances are destroyed before the controllers drop their references, so
		// Resources.UnloadUnusedAssets can then free prefabs no longer in use.
		foreach(KeyValuePair<string, GameObject> pair in popupBundle)
		{
			Destroy(pair.Value);
		}
		popupBundle.Clear();
		ralnerelPopupController.Clear();
		ralnerelPageModalController.Clear();
		ralnerelToastController.Clear();

		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// 팝업 오브젝트 생성 호출
	/// </summary>
	/// <param name="name">팝업 오브젝트명.</param>
	public GameObject GetPopupByName(string name)
	{
		// Later calls with the same name return the same instance, which the caller reparents and
		// reuses.
		if(!popupBundle.ContainsKey(name))
		{
			GameObject go = Resources.Load("Prefabs/Popup/"+name) as GameObject;
			// A missing prefab only logs an error here; no fallback prefab is loaded.
			if( go == null )
				Debug.LogError("Wrong Name or Dont have File ");
			GameObject newPopup = Instantiate(go) as GameObject;
			popupBundle.Add(name, newPopup);
		}
		return popupBundle[name];
	}

	public GameObject GetPageModalByName(string name)
	{
		if(!popupBundle.ContainsKey(name))
		{
			GameObject go = Resources.Load("Prefabs/PageModal/"+name) as GameObject;
			if( go == null )
				Debug.LogError("Wrong Name or Dont have File ");
			GameObject newPopup = Instantiate(go) as GameObject;
			popupBundle.Add(name, newPopup);
		}
		return popupBundle[name];
	}

	public GameObject GetToastByName(string name)
	{
		if(!popupBundle.ContainsKey(name))
		{
			GameObject go = Resources.Load("Prefabs/Toast/"+name) as GameObject;
			if( go == null )
				Debug.LogError("Wrong Name or Dont have File ");
			GameObject newPopup = Instantiate(go) as GameObject;
			popupBundle.Add(name, newPopup);
		}
		return popupBundle[name];
	}

	public GameObject GetAlertPopupByName(string name)
	{
		if(!popupBundle.ContainsKey(name))
		{
			// The name serves only as the cache key: every alert name loads the same AlertPopup
			// prefab, giving one instance per distinct name.
			GameObject go = Resources.Load("Prefabs/Alert/AlertPopup") as GameObject;
			if( go == null )
				Debug.LogError("Wrong Name or Dont have File ");
			GameObject newPopup = Instantiate(go) as GameObject;
			popupBundle.Add(name, newPopup);
		}
		return popupBundle[name];
	}

	public GameObject GetDimBlock()
	{
		// Unlike the named getters, nothing is cached here, so each call makes a new instance that
		// the caller must keep or destroy.
		GameObject go = Resources.Load("Prefabs/DimBlock") as GameObject;
		if( go == null )
			Debug.LogError("Wrong Name or Dont have File ");
		GameObject newPopup = Instantiate(go) as GameObject;
		return newPopup;
	}

	public GameObject GetBackBlock()
	{
		GameObject go = Resources.Load("Prefabs/BackBlock") as GameObject;
		if( go == null )
			Debug.LogError("Wrong Name or Dont have File ");
		GameObject newPopup = Instantiate(go) as GameObject;
		return newPopup;
	}

	public GameObject GetInputBlock()
	{
		GameObject go = Resources.Load("Prefabs/InputBlock") as GameObject;
		if( go == null )
			Debug.LogError("Wrong Name or Dont have File ");
		GameObject newPopup = Instantiate(go) as GameObject;
		return newPopup;
	}
}
