/*
 * When NGUI sends OnClick, hides either the parent or this object, depending on isParentHide.
 */
using UnityEngine;

public class UICloseObject : MonoBehaviour {

	public bool isParentHide = false;
	
	void OnClick()
	{	
		

		if(isParentHide)
		{
			transform.parent.gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}


}
