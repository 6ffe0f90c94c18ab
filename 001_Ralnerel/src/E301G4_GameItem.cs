/*
 * A paper or button carrying a colour index. MovePos tweens it to a target's position and scale
 * over successMoveTime, and MoveComplete then hides it.
 */
using UnityEngine;

public class E301G4_GameItem : MonoBehaviour {

	public int index;
	public float successMoveTime = 0.5f;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void MovePos(Transform transform)
	{
		// The parameter named transform hides the component's own transform, so both values here
		// come from the target.
		iTween.MoveTo(gameObject,iTween.Hash("position",transform.position, "time", successMoveTime,
											"oncomplete","MoveComplete","oncompletetarget",gameObject));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", transform.localScale, "time",successMoveTime));
	}

	void MoveComplete()
	{
		gameObject.SetActive(false);
	}	
}
