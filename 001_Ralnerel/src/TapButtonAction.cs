/*
 * Animates a two-state tab button, with objAction as the selected look and objDeAction as the
 * deselected one. ResetButton places both objects at once, with no animation. The select and
 * deselect methods act only when the state changes: each shows the matching object and tweens it
 * between HidePosition and ShowPosition over fTime seconds using strEaseType.
 */
using UnityEngine;

public class TapButtonAction : MonoBehaviour {

	public GameObject objAction;
	public GameObject objDeAction;
	public UILabel	  uiActionLabel;
	
	public GameObject ShowPosition;
	public GameObject HidePosition;
	bool 			isInit = false;
	/// <summary>
	/// Current state; it stops the tween from replaying when the same state is chosen again.
	/// </summary>
	bool			isSelect = false;
	public float fTime = 0.3f;
	public string strEaseType = "easeinQuad";

	// Use this for initialization
	void Start () {
	
	}

	public void ResetButton( bool bSelect )
	{
		isSelect = bSelect;
		if(bSelect)
		{
			objAction.transform.position = ShowPosition.transform.position;
			objDeAction.transform.position = ShowPosition.transform.position;
			objAction.SetActive(true);
			objDeAction.SetActive(false);
		}
		else
		{
			objAction.transform.position = HidePosition.transform.position;
			objDeAction.transform.position = HidePosition.transform.position;
			objAction.SetActive(false);
			objDeAction.SetActive(true);
		}
	}

	public void SelectObjAction()
	{
		if(isSelect==false)
		{
			isSelect = true;
			objAction.SetActive(true);
			objAction.transform.position = HidePosition.transform.position;
			objDeAction.SetActive(false);
			objDeAction.transform.position = ShowPosition.transform.position;
 
			// The selected object starts at HidePosition and slides to ShowPosition; the
			// completion handler is found by name on this object.
			iTween.MoveTo( objAction , iTween.Hash( "position" , ShowPosition.transform.position , "time" , fTime , "easetype" , strEaseType , "oncomplete" , "CompleteSelect" , "oncompletetarget" , this.gameObject ) );
		}
	}

	void CompleteSelect()
	{

	}

	public void DeselectObjAction()
	{
		if(isSelect)
		{
			isSelect = false;
			objAction.SetActive(false);
			objAction.transform.position = HidePosition.transform.position;
			objDeAction.SetActive(true);
			objDeAction.transform.position = ShowPosition.transform.position;

			// The deselected object starts at ShowPosition and slides to HidePosition.
			iTween.MoveTo( objDeAction , iTween.Hash( "position" , HidePosition.transform.position , "time" , fTime , "easetype" , strEaseType , "oncomplete" , "CompleteDeselect" , "oncompletetarget" , this.gameObject ) );
		}
	}

	void CompleteDeselect()
	{

	}
}
