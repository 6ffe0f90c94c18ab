/*
 * Star marker that tweens between three places: its base, its active position and a position near
 * the cards. Its Init snaps it back to BasePos and reactivates it.
 */
using UnityEngine;

public class Star_quiz111 : ObjectBaseClass_quiz111 {
	public Transform cardBasePos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Used as the completion callback of both return moves. Because it sets the position to
	/// BasePos, a star sent to cardBasePos ends at BasePos once that tween finishes.
	/// </summary>
	public void Init(){
		this.gameObject.SetActive (true);
		this.gameObject.transform.position = BasePos.position;
	}
	
	public override void MoveToBasePos (){
		iTween.MoveTo (gameObject, iTween.Hash ("position", BasePos.transform.position, "time", 0.3f,
		                                        "easeType", iTween.EaseType.easeInOutQuad,
		                                        "oncomplete", "Init",
		                                        "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Starts 0.15s late, so the star begins moving just after the cards react.
	/// </summary>
	public override void MoveToActivePos(Transform targetPos){
		iTween.MoveTo (gameObject, iTween.Hash ("position", targetPos.transform.position, "delay", 0.15f, "time", 0.3f, 
		                                        "easeType", iTween.EaseType.easeInOutQuad));
	}
	
	/// <summary>
	/// This overload without a parameter goes to the star's own ActivePos; ShowStar uses it.
	/// </summary>
	public void MoveToActivePos(){
		iTween.MoveTo (gameObject, ActivePos.transform.position, 0.3f);
	}
	
	/// <summary>
	/// Ends by calling Init, which shows the star again and places it at BasePos.
	/// </summary>
	public void MoveToCardBasePos(){
		iTween.MoveTo (gameObject, iTween.Hash ("position", cardBasePos.transform.position, "time", 0.3f,
		                                        "easeType", iTween.EaseType.easeInOutQuad,
		                                        "oncomplete", "Init",
		                                        "oncompletetarget", gameObject));
	}
}
