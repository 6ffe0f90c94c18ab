/*
 * Plays the success or failure reaction of one item. On success it relayers the item, moves it to
 * successAttachTransform over one second, then drops it 0.3 units while shrinking it to 70% and
 * playing the slide sound. Finally it parents the item to that point and asks controller to
 * MoveCart. On failure it only starts the core's action.
 */
using UnityEngine;

public class E301C2_CheckItem : MonoBehaviour {

	public int index;
	public GameObject core;
	public Transform successAttachTransform;
	public GameObject controller;
	public AudioSource slideSound;

	void SetSuccess()
	{
		// Only the object, its children and its grandchildren are relayered; deeper descendants
		// keep their layer.
		gameObject.layer = 5;
		foreach (Transform child in transform) {
			child.gameObject.layer = 5;
			
			if(child.transform.childCount > 0)
			{
				foreach (Transform child2 in child) {
					child2.gameObject.layer = 5;
				}
			}
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("position", successAttachTransform.position, "time", 1.0f, "oncomplete", "MoveDown", "oncompletetarget", gameObject));
	}

	void MoveDown()
	{
		iTween.MoveBy(gameObject, iTween.Hash("y", -0.3f, "oncomplete", "MoveComplete","oncompletetarget", gameObject));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", gameObject.transform.localScale * 0.7f, "time", 0.5f));
		slideSound.Play();
	}
	
	void MoveComplete()
	{
		gameObject.transform.parent = successAttachTransform;
		controller.SendMessage("MoveCart", SendMessageOptions.DontRequireReceiver);
	}
	
	void MoveScreenOut()
	{
		iTween.MoveBy(gameObject, iTween.Hash("z", -0.7f));
	}

	void SetFail()
	{
		core.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
}
