/*
 * Marks one dot as done by showing its success object and setting isComplete; ZoomIn enlarges its
 * guide object to 1.1, and ZoomOut restores scale 1.
 */
using UnityEngine;

public class Dot_lv1_Review_3rd_C2 : MonoBehaviour
{
	public GameObject mySuccessObject;
	public GameObject myGuideObject;
	public bool isComplete;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public virtual void SetEnableSuccessObject()
	{
		mySuccessObject.SetActive(true);
		// Nothing here clears isComplete again.
		isComplete = true;
	}
	
	public virtual void SetDisableGuideObject()
	{
		myGuideObject.SetActive(false);
	}
	
	public virtual bool GetCompleteBoolean()
	{
		return isComplete;
	}
	
	public virtual void ZoomIn()
	{
		myGuideObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
	}
	
	public virtual void ZoomOut()
	{
		myGuideObject.transform.localScale = new Vector3(1, 1, 1);
	}
}
