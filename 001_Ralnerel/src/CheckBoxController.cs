/*
 * Shows or hides a check-mark object to match a boolean flag. Every setter writes bChecked first
 * and then sets the mark's active state from it, so the flag and the visible mark stay in step.
 */
using UnityEngine;

public class CheckBoxController : MonoBehaviour
{
	public GameObject objCheck;			// 체크표시

	// 기본값은 false
	public bool bChecked { get; set; }

	//////////////////////////////////////////////////////////////////////////

	void Awake()
	{
		// Awake forces the unchecked state, so the mark starts hidden whatever state the scene
		// saved.
		bChecked = false;
		objCheck.SetActive(bChecked);
	}

	void Start()
	{
	}

	//////////////////////////////////////////////////////////////////////////

	public void ChangeCheckBox()
	{
		bChecked = !bChecked;
		objCheck.SetActive(bChecked);
	}

	public void ChangeCheckBox(bool bCheck)
	{
		bChecked = bCheck;
		objCheck.SetActive(bChecked);
	}

	public void SelectCheck()
	{
		bChecked = true;
		objCheck.SetActive(bChecked);
	}

	public void DeselectCheck()
	{
		bChecked = false;
		objCheck.SetActive(bChecked);
	}

	//////////////////////////////////////////////////////////////////////////
}
