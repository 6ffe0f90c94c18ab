/*
 * Slides its object along negative z at speed units per second while scrolling, and after
 * StartCheckPos watches for a z threshold. On the first frame below it, it stops the belt through
 * gameCon_2 and, depending on SetGameMode, reopens input or sends HairBandStop. The check then
 * switches itself off.
 */
using UnityEngine;

public class MoveController_128_c3 : MonoBehaviour {

	public float speed = 1.5f;
	private bool isScroll;

	public GameController_128_c3_2 gameCon_2;

	bool checkPos;
	float trans_checkPos;

	bool isGame_3;
	
	void Start () {
		isGame_3 = false;
	}
	
	void Update () {
		if(isScroll) {
			ScrollMap();
		}
		
		if(checkPos) {
			CheckPosition();
		}
	}
	
	void ScrollMap() {
		Vector3 _pos = this.gameObject.transform.position;

		_pos.z -= speed * Time.deltaTime ;

		this.gameObject.transform.position = _pos;
		
	}
	
	void StopScrollMap() {
		isScroll = false;
	}
	
	void StartScrollMap() {
		isScroll = true;
	}
	
	void CheckPosition(){
		if(this.gameObject.transform.position.z - trans_checkPos < 0)
		{
			checkPos=false;
			Debug.Log("success : "+(this.gameObject.transform.position.z - trans_checkPos));

			gameCon_2.SendMessage("StopConveyorBelt");

			if( !isGame_3 ) gameCon_2.SendMessage("ActionStart");
			else			gameCon_2.SendMessage("HairBandStop");
		}
	}

	void StartCheckPos(float pos){
		checkPos = true;
		trans_checkPos = pos;
	}

	void SetGameMode(){
		isGame_3 = true;
	}
}
