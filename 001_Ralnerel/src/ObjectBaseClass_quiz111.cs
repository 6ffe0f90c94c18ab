/*
 * Declares the shared base for the movable quiz pieces, cards and stars. It gives each piece an ID
 * and base and active transforms. The two serializable wrappers let the inspector hold a jagged
 * array of dialog objects.
 */
using UnityEngine;

[System.Serializable]
public class dialogArray_quiz111{
	public GameObject[] dialogData;
}

[System.Serializable]
public class touchDialogArray_quiz111{
	public GameObject[] dialogData;
}

public abstract class ObjectBaseClass_quiz111 : MonoBehaviour {
	public int id;
	public Transform BasePos;
	public Transform ActivePos;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int GetID(){
		return id;
	}

	/// <summary>
	/// Each subclass decides how it tweens. Card and Star both use iTween, and their base moves
	/// call Init on completion.
	/// </summary>
	public abstract void MoveToBasePos();
	public abstract void MoveToActivePos(Transform targetPos);

}
