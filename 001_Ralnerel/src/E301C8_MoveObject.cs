/*
 * Tweens target to the down or up transform with an overshooting ease. Each finished MoveUp hides
 * the current icon and shows the next one. After the last icon the index stays put, so later
 * MoveUps only hide that icon again.
 */
using UnityEngine;

public class E301C8_MoveObject : MonoBehaviour 
{
	public GameObject target;
	public GameObject[] icon;
	public Transform moveUpTransfom;
	public Transform moveDownTransform;

	int curStep;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void MoveDown()
	{
		iTween.MoveTo(target, iTween.Hash("position", moveDownTransform.position, "easetype", iTween.EaseType.easeOutBack));
	}

	void MoveUp()
	{
		iTween.MoveTo(target, iTween.Hash("position", moveUpTransfom.position, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "MoveUpComplete", "oncompletetarget", gameObject));
	}

	void MoveUpComplete()
	{
		icon[curStep].SetActive(false);

		// With three icons, after the move that hides icon 2 none is shown.
		if(curStep < icon.Length - 1)
		{
			icon[++curStep].SetActive(true);
		}
	}
}
