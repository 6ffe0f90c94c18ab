/*
 * On ActionStart, tweens the target over successMovingTime seconds to the position of a randomly
 * chosen successTranform entry.
 */
using UnityEngine;

[System.Serializable]
public class ObjectRandomMove : MonoBehaviour
{
	public GameObject targetObject;
	public Transform[] successTranform;
	public float successMovingTime = 1.5f;

	public virtual void ActionStart ()
	{
		int random = Random.Range ( 0, successTranform.Length );

		iTween.MoveTo ( targetObject, successTranform[random].position, successMovingTime );
	}
	
	public virtual void Main () {}
}
