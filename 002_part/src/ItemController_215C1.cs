/*
 * A sticker item moved by iTween. Goto_BasePosition sends it to base_position at uiSize scale, and
 * Goto_EndPosition sends it to end_position, where it deactivates. It grows 1.3 times on ZoomIn
 * and takes dragSize while dragged. GameController sets isComplete when the item lands on a doll;
 * after that, Goto_EndPosition, ZoomIn and ZoomOut do nothing, so it stays on the doll. Start
 * caches the original scale and parent, and RestoreTrasform uses them to take the item back off
 * the doll.
 */
using UnityEngine;

public class ItemController_215C1 : MonoBehaviour {
	public	Transform	base_position;
	public	Transform	end_position;
	public	int			id;
	public	Vector3		uiSize;
	public	Vector3		dragSize = new Vector3(2, 2, 2);
	public	Vector3		successSize;
	public	float		zPosition;
	public	float		speed = 1.0f;
	public	float		myDelay;
	
	bool				isComplete;	
	bool				face_on_top;
	Vector3				base_size;	
	float				yRotateValue;
	Transform			myParent;
	
	// Use this for initialization
	void Start () {
		// The scale and parent are cached in Start, so they reflect the item before any tween or
		// reparenting.
		base_size = this.gameObject.transform.localScale;
		myParent = this.transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Goto_BasePosition()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", base_position.position, "time", speed, "delay" , myDelay, "easeType", iTween.EaseType.spring, "oncomplete" ,"MoveComplete" ,"oncompletetarget", gameObject));
		// The scale tween shares speed and myDelay with the move, so both finish together.
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", uiSize, "time", speed, "delay" , myDelay, "easeType", iTween.EaseType.linear));
	}
	
	public void Goto_EndPosition()
	{
		// The end callback deactivates the item on arrival.
		if(!Get_isComplete())iTween.MoveTo(this.gameObject, iTween.Hash("position", end_position.position, "time", speed, "easeType", iTween.EaseType.spring, "oncomplete" ,"end" ,"oncompletetarget", gameObject));
	}
	
	public void Goto_Position(Vector3 pos){
		iTween.MoveTo(this.gameObject, iTween.Hash("position", pos, "time", speed, "easeType", iTween.EaseType.spring, "oncomplete" ,"MoveComplete" ,"oncompletetarget", gameObject));
	}
	
	public void DisableCollider(){
		this.gameObject.collider.enabled = false;
	}
	
	public void ZoomIn(){
		// For a base scale of (1,1,1) this reaches 1.3 in 0.25 s; ZoomOut returns over speed ×
		// 0.25, which is 0.25 s at the default.
		if(!Get_isComplete())	iTween.ScaleTo(this.gameObject, new Vector3(base_size.x * 1.3f, base_size.y * 1.3f, base_size.z * 1.3f), 0.25f);
	}
	
	public  void ZoomOut(){
		if(!Get_isComplete())	iTween.ScaleTo(this.gameObject, base_size, speed * 0.25f);
	}
	
	public	void MoveComplete(){
		
	}
	
	public void MoveDressComplete(){
	}
	
	public void RestoreTrasform(){
		Set_Complete(false);
		
		// This local value hides the zPosition field, so a restored item always goes to world z 5,
		// not to the configured z.
		int zPosition = 5;
		Vector3	tmpPos = this.transform.position;
		tmpPos.z = zPosition;
		this.transform.position = tmpPos;	
		// Undoes the parenting to the doll mesh done by GameController when the item was placed.
		this.transform.parent = myParent;
		this.transform.localScale = dragSize;
	}
	
	public void OnDrag(){
		this.transform.localScale = dragSize;
	}
	
	public bool Get_isComplete(){
		return isComplete;
	}
	public bool Get_FaceOnTop(){
		return face_on_top;
	}
	public int Get_Id(){
		return id;
	}
	
	public void Set_Complete(bool b){
		isComplete = b;
	}
	
	public void Set_yRotateValue(float f){
		yRotateValue = f;
	}
	
	public void end(){
		this.gameObject.SetActive(false);
	}
	
	public Vector3 GetSuccessScale(){
		return successSize;
	}
	
	public float GetZPosition(){
		return zPosition;
	}
}
