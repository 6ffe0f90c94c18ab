using UnityEngine;

[System.Serializable]
public class FollowTargetWithOutHeight : MonoBehaviour
{
	public Transform target;
	private Transform myTransform;
	private Vector3 tempPos = Vector3.zero;
	
	// Use this for initialization
	public virtual void  Awake (){
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		tempPos = target.position;
		tempPos.y = 1.029519f;
		
		myTransform.transform.position = tempPos;
	}
	
	public virtual void  Main (){}
}
