/*
 * Moves the menu button and the title label between parent objects. OnParentMenuButtonClick
 * toggles on bCheck: one call reparents the button under targetParentGob at its recorded start
 * position and hides the title at once; the next call returns it to originParentGob and fades the
 * title in over two seconds. StempDetailPopupMoveMenuButton toggles on bCheckStep and moves both
 * objects under parentGobPanel1 or back under originParentGob.
 */
using UnityEngine;

public class TopLeftButtonMove_repair : MonoBehaviour {

	public GameObject menuButton;
	public Vector3 menuButtonOriginPos;
	public GameObject originParentGob;
	public GameObject targetParentGob;
	
	public GameObject parentGobPanel1;
	public bool bCheckStep;
	public GameObject titleLabelGob;

	public bool bCheck = true;

	void Start()
	{
		// Recorded once, so every move to the target parent puts the button at the same local
		// position.
		menuButtonOriginPos = menuButton.transform.localPosition;
		Debug.Log("menuButtonOriginPos : " + menuButtonOriginPos);
	}
	
	public void OnParentMenuButtonClick()
	{
		if( bCheck )
		{
			NewTransformParent();
		}
		else
		{
			OldTransformParent();
		}
	}

	void NewTransformParent()
	{
		FadeOut();
		menuButton.gameObject.transform.parent = targetParentGob.transform;
		menuButton.transform.localPosition = menuButtonOriginPos;
		bCheck = false;
	}
	
	void OldTransformParent()
	{
		// Assigning transform.parent keeps the world position, so the button's local position is
		// recomputed under the original parent rather than restored.
		menuButton.gameObject.transform.parent = originParentGob.transform;
		FadeIn();
		bCheck = true;

	}
	
	void FadeIn()
	{
		TweenAlpha.Begin(titleLabelGob, 2f, 1f);
	}
	
	void FadeOut()
	{
		TweenAlpha.Begin(titleLabelGob, 0f, 0f);
	}
	
	public void StempDetailPopupMoveMenuButton()
	{
		if( bCheckStep )
		{
			ParentMoveToPanel1();
		}
		else
		{
			ParentMoveToPanelOrigin();
		}
	}
	
	void ParentMoveToPanel1()
	{
		menuButton.gameObject.transform.parent = parentGobPanel1.transform;
		titleLabelGob.gameObject.transform.parent = parentGobPanel1.transform;
		bCheckStep = false;
		
		// Disabling and then enabling again makes OnDisable and OnEnable run on this object and on
		// the label under their new parent.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		
		titleLabelGob.SetActive(false);
		titleLabelGob.SetActive(true);
	}
	
	void ParentMoveToPanelOrigin()
	{
		titleLabelGob.gameObject.transform.parent = originParentGob.transform;
		menuButton.gameObject.transform.parent = originParentGob.transform;
		bCheckStep = true;
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		
		titleLabelGob.SetActive(false);
		titleLabelGob.SetActive(true);
	}
}
