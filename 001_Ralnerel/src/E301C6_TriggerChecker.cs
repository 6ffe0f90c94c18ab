/*
 * Drop-target state for the matching game: it records whether an item has been attached this round
 * and turns its highlight object on or off.
 */
using UnityEngine;

public class E301C6_TriggerChecker : MonoBehaviour {

	public int index;
	public GameObject boundaryEffect = null;

	private bool bSuccess = false;

	// << Interface >>
	void Reset() {
		bSuccess = false;
	}
	
	void SetSuccess() {
		bSuccess = true;
	}
	
	public bool isAttachItem() {
		return bSuccess;
	}

	void SetBoundaryEffect(bool isActive) {
		boundaryEffect.SetActive (isActive);
	}
}
