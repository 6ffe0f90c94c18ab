/*
 * Makes a clickable answer card for the quiz. A click is forwarded to the question manager, which
 * decides whether the card is correct. iTween is used to move the card between its base slot and
 * an answer slot, and to pulse, shake or enlarge it. ScaleUp and ScaleNormal hand off to each
 * other on completion, so once started they loop. The two Fix variants stop all tweens on the card
 * first, which ends that loop, and then settle at one size.
 */
using UnityEngine;

public class Card_quiz111 : ObjectBaseClass_quiz111 {

	public QuestionManager_quiz111 qm;
	
	public GameObject checkUI;

	public GameObject touchReaction;
	/// <summary>
	/// Captured in Awake, before any tween runs, so every scale target is relative to the card's
	/// original size rather than a size left mid-pulse.
	/// </summary>
	Vector3 defaultScale;
	
	// Use this for initialization
	void Awake () {
		defaultScale = transform.localScale;
	}
	
	void Start () {
	
	}

	void Update(){
	}
	
	void Init(){
		checkUI.SetActive (false);
	}

	/// <summary>
	/// The card does not judge the click itself; QuestionManager checks the touch flag and compares
	/// this card's ID with the current question.
	/// </summary>
	void OnMouseDown(){
		qm.SelecedCard (this.gameObject);
	}
	
	public void ShowCheckUI(bool b){
		checkUI.SetActive (b);
	}

	/// <summary>
	/// When the move finishes, iTween calls Init on this card, which hides the check mark, so a
	/// card returned to its slot starts the next question unmarked.
	/// </summary>
	public override void MoveToBasePos (){
		iTween.MoveTo (gameObject, iTween.Hash ("position", BasePos.transform.position, "time", 0.3f,
		                                        "easeType", iTween.EaseType.easeInOutQuad,
		                                        "oncomplete", "Init",
		                                        "oncompletetarget", gameObject));
	}

	public override void MoveToActivePos(Transform targetPos){
		iTween.MoveTo (gameObject, targetPos.transform.position, 0.3f);
	}

	public void ScaleUp(){
		// Grows to 108% in 0.3s and then calls ScaleNormal; together the two form an endless pulse
		// until a Fix method stops it.
		iTween.ScaleTo (gameObject, iTween.Hash ("x", defaultScale.x * 1.08f, "y", defaultScale.y * 1.08f, "z", defaultScale.z * 1.08f,
		                                         "time", 0.3, "delay", 0, "easetype", "linear", "oncomplete", "ScaleNormal", "oncompletetarget", gameObject));
	}

	public void ScaleUpFix(){
		print ("==ScaleUpFix==");
		// Stopping all tweens on this object is what breaks the ScaleUp/ScaleNormal loop; without
		// it the callback chain would keep resizing the card.
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("x", defaultScale.x * 1.08f, "y", defaultScale.y * 1.08f, "z", defaultScale.z * 1.08f,
		                                         "time", 0.3, "delay", 0, "easetype", "linear"));
	}

	public void ScaleNormal(){
		iTween.ScaleTo (gameObject, iTween.Hash ("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z,
		                                         "time", 0.3, "delay", 0, "easetype", "linear", "oncomplete", "ScaleUp", "oncompletetarget", gameObject));
	}

	public void ScaleNormalFix(){
		print ("==ScaleNormalFix==");
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z,
		                                         "time", 0.3, "delay", 0, "easetype", "linear"));
	}
	
	public void ShakeActionStart(){
		iTween.ShakePosition (gameObject, iTween.Hash ("x", 0.5f, "time", 0.5f));
	}
}
