/*
 * One letter of the nest game (GameController_215C2). The controller marks the letter it asks for
 * with Set_isQuestion(true) and PlayQuestionAnimation, which makes it swell and shrink until
 * StopQuestionAnimation. Goto_BasePosition sends it back to its place. When it is dropped on the
 * right nest, SuccessAction flies it to the nest spot given by Set_SuccessReturnPosition, marks it
 * complete, and then asks the controller for the NextQuestion. EndZoomAction brings a letter to
 * the front at the end of the game.
 */
using UnityEngine;

public class letter_215C2 : MonoBehaviour {
	public	GameController_215C2	gameController;
	public	Transform	base_position;
	public	float		speed = 1.0f;
	public	float		myDelay;
	public	float		questionScaleRate = 1.2f;
	public	Vector3		zoomInScale;
	public	Vector3		zoomInPos;

	bool				isQuestion;
	bool				isComplete;
	Vector3				successReturnPosition;
	Vector3				baseScale;

	void Awake () {
		baseScale = this.gameObject.transform.localScale;
	}

	public void Goto_BasePosition()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", base_position.position, "time", speed, "delay" , myDelay, "easeType", iTween.EaseType.spring));
	}

	public void PlayQuestionAnimation(){
		iTween.ScaleTo(this.gameObject, iTween.Hash("name", "question", "scale", baseScale * questionScaleRate, "time", 0.5f, "looptype", "pingPong", "easeType", iTween.EaseType.easeInOutSine));
	}

	public void StopQuestionAnimation(){
		iTween.StopByName(this.gameObject, "question");
		this.gameObject.transform.localScale = baseScale;
	}

	public void Set_SuccessReturnPosition(Vector3 pos){
		successReturnPosition = pos;
	}

	public void SuccessAction(){
		isComplete = true;
		isQuestion = false;
		if(this.gameObject.collider != null)	this.gameObject.collider.enabled = false;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", successReturnPosition, "time", speed, "easeType", iTween.EaseType.linear, "oncomplete" ,"SuccessComplete" ,"oncompletetarget", gameObject));
	}

	public void SuccessComplete(){
		gameController.NextQuestion();
	}

	public void EndZoomAction(){
		iTween.MoveTo(this.gameObject, iTween.Hash("position", zoomInPos, "time", speed, "easeType", iTween.EaseType.linear));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", zoomInScale, "time", speed, "easeType", iTween.EaseType.linear));
	}

	public bool Get_isQuestion(){
		return isQuestion;
	}

	public bool Get_isComplete(){
		return isComplete;
	}

	public void Set_isQuestion(bool b){
		isQuestion = b;
	}
}
