using UnityEngine;

[System.Serializable]
public class SpawnScrollMap : MonoBehaviour
{
	public GameObject obj_Background;
	private Transform myTransform;
	
	// Use this for initialization
	public virtual void  Awake (){
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	}
	
	//--------------------------------------
	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.tag == "Player") { // 새로운 BG 생성
			var tempPos = obj_Background.transform.position;
			tempPos.x = myTransform.position.x + 9.95f;
			obj_Background.transform.position = tempPos;
		}
	}
	
	public virtual void  Main (){}
}
