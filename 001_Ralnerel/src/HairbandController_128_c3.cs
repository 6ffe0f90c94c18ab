/*
 * Decorates one headband: on request it clones a jewel chosen by a stored index onto a marker
 * child. It can also fade its toon child to a colour through iTween before sending NextStep to
 * gameCon_1. Init must run first to find the Headband_toon and trans_jewel children.
 */
using UnityEngine;

public class HairbandController_128_c3 : MonoBehaviour {

	bool isChanging;
	Color _color, cur_color;
	public GameController_128_c3_2 gameCon_1;
	public GameController_128_c3_2 gameCon_2;

	public float speed = 1.5f;
	public GameObject[] jewel = new GameObject[4];

	public GameObject toonObj;
	int number;
	GameObject jewelEffect;
	Transform trans_jewel;



	void Start () {
	}

	void Init(){
		toonObj = this.gameObject.transform.FindChild("Headband_toon").gameObject;
		trans_jewel = this.gameObject.transform.FindChild("trans_jewel");
	}

	void Update () {

		// The flag is cleared right after, so each StartChange starts one colour tween.
		if( isChanging ) {
			ChangeColor();
			isChanging = false;
		}

	}

	// 색상변경
	void ChangeColor() {
		iTween.ColorTo(toonObj, iTween.Hash("r", _color.r, "g", _color.g, "b", _color.b, "time", 2.4f, "delay", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "EndChange", "oncompletetarget", this.gameObject));
	}

	void StartChange(Color c){
		isChanging = true;
		_color = c;
	}

	void EndChange(){
		gameCon_1.SendMessage("NextStep");
	}

	void GetNum(int num){
		number = num;
	}

	void ChangeJewel(){
		GameObject jewelObj = Instantiate( (Object)jewel[number] ) as GameObject;
		jewelObj.transform.parent = this.gameObject.transform;
		jewelObj.SetActive(true);
		jewelObj.transform.position = trans_jewel.position;
		// Keeps the newest jewel's first grandchild so DisableJewelEffect can turn it off.
		jewelEffect = jewelObj.transform.GetChild(0).GetChild(0).gameObject;
	}

	void DisableJewelEffect(){
		jewelEffect.SetActive(false);
	}
}
