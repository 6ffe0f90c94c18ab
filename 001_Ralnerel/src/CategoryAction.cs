/*
 * Scrolls an NGUI scroll view back and forth between two computed end positions with iTween, and
 * keeps a set of cards bobbing. StartScrollAnimation derives the ends and turn-around points from
 * the wrap content. CheckDirectAnimation then schedules a leg after scrollStartDelayTime, and each
 * leg's oncomplete starts the opposite leg, so the motion loops until cancelled. Update picks the
 * next direction from the current position and, on touch or click, stops the motion and
 * reschedules it.
 */
using UnityEngine;
using System.Collections;

public class CategoryAction : MonoBehaviour {

	public bool isLock = false;
	public bool isAutoScroll = true;
	public float scrollStartDelayTime = 5.0f; // ScrolView 애니메이션 시작전 딜레이 시간(sec)
	public float scrollDelayTime = 1.0f;
	public float scrollSpeed = 1.0f;
	
	public UIScrollView	sv;				// ScrollView
	public UIWrapContent wrapContent;	// WrapContent
	
	private bool rightDirection = true;
	private bool isScrolling = false;
	private float minPositionX;			// ScrolView 최소 이동 X축 좌표
	private float maxPositionX;			// ScrolView 최대 이동 X축 좌표
	private float minDirX;				// ScrolView 최소 방향 전환 X 좌표
	private float maxDirX;				// ScrolView 최대 방향 전환 X 좌표
	
	
	public bool isCardAnimation = true;	// Card 개별 회전 Animation
	
	public float delayTime = 0.1f;		// Card 회전 사이 딜레이 (sec) 
	public float aniAngle = 7.0f;		// Card 회전 각도 (기본 7.0f * 2)
	public float aniSpeed = 7.0f;		// Card 회전 속도
	public float aniDistance = 10.0f;	// Card Y축 이동거리
	public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad; 	// Card 회전 스타일
	
	public GameObject[]	categoryCard;	// 회전할 카드 Array
	



	void Start () 
	{
		rightDirection = true;
	}

	void OnEnable()
	{
		for (int i = 0; i < categoryCard.Length; i++) {
			iTween.Stop (categoryCard [i]);
			categoryCard [i].transform.eulerAngles = Vector3.zero;
		}
		
		if (isAutoScroll) {
			StartScrollAnimation ();
			StartAnimationCard ( isCardAnimation );
		}
	}
	
	void OnDisable()
	{
		// Invoke and iTween run separately, so both the pending invokes and the running tween must
		// be cleared to stop the loop.
		CancelInvoke ("RightScrollAnimation");
		CancelInvoke ("LeftScrollAnimation");
		iTween.Stop (sv.gameObject);
		isScrolling = false;
	}
	
	void Update () 
	{

		if (isAutoScroll && !isLock) {
			
			if (!isScrolling) {
				
				// With itemSize 200, minIndex 0, maxIndex 5 and panel width 800, minDirX is -400
				// and maxDirX is -600. An x at or above -400 sets rightDirection, an x at or below
				// -600 clears it, and anything between keeps the last direction.
				if (sv.transform.localPosition.x >= minDirX ) {
					
					rightDirection = true;
				
				} else if (sv.transform.localPosition.x <= maxDirX ) {
					
					rightDirection = false;
				}
			}
			

			// touchCount stays above zero while a finger is down, so the restart is pushed back
			// every frame and scrolling resumes scrollStartDelayTime after release.
			if (Input.touchCount > 0 || Input.GetMouseButtonDown (0)) { 

				CancelInvoke("RightScrollAnimation");
				CancelInvoke("LeftScrollAnimation");
				
				iTween.Stop(sv.gameObject);
				isScrolling = false;
				
				CheckDirectAnimation();
			}

		}
	}
	
	
	public void StartScrollAnimation()
	{
		if(isLock)
		{
			return;
		}
		
		if (sv == null || wrapContent == null) {
			isAutoScroll = false;
		}
		
		isAutoScroll = true;
		
		// With the same numbers, maxPositionX = -1000 + (400 - 100) = -700 and minPositionX = 0 -
		// 300 = -300.
		maxPositionX = -(float)(wrapContent.itemSize * wrapContent.maxIndex) + ((sv.GetComponent<UIPanel> ().width * 0.5f) - wrapContent.itemSize * 0.5f);
		minPositionX = -(float)(wrapContent.itemSize * wrapContent.minIndex) - ((sv.GetComponent<UIPanel> ().width * 0.5f) - wrapContent.itemSize * 0.5f);
		
		minDirX = minPositionX - (wrapContent.itemSize * 0.5f);
		maxDirX = maxPositionX + (wrapContent.itemSize * 0.5f);

			
		CheckDirectAnimation ();
	}
	
	void CheckDirectAnimation()
	{
		if (rightDirection) {
			Invoke("RightScrollAnimation", scrollStartDelayTime);
		} else {
			Invoke("LeftScrollAnimation", scrollStartDelayTime);
		}
	}
	
	void RightScrollAnimation()
	{

		rightDirection = true;
		isScrolling = true;
		
		// Runs a linear, speed-based tween to maxPositionX in local space. SetScrollViewOffset
		// runs each frame, and LeftScrollAnimation starts the reverse leg on arrival.
		iTween.MoveTo(sv.gameObject,
		              iTween.Hash("x",maxPositionX,
		                          "speed",scrollSpeed,"easetype",iTween.EaseType.linear,"islocal",true,
		                          "onupdate","SetScrollViewOffset","onupdatetarget",gameObject,
		                          "oncomplete","LeftScrollAnimation","oncompletetarget",gameObject
		                          ));
	}
	
	void LeftScrollAnimation()
	{

		rightDirection = false;
		isScrolling = true;
		
		iTween.MoveTo(sv.gameObject,
		              iTween.Hash("x",minPositionX,
		                          "speed",scrollSpeed,"easetype",iTween.EaseType.linear,"islocal",true,
		                          "onupdate","SetScrollViewOffset","onupdatetarget",gameObject,
		                          "oncomplete","RightScrollAnimation","oncompletetarget",gameObject
		                          ));
	}
	
	void SetScrollViewOffset()
	{
		// Offsets the clip window by the negated position so it stays put while the view moves; x
		// -700 with baseClipRegion.x 0 gives clipOffset.x 700.
		sv.GetComponent<UIPanel> ().clipOffset = new Vector2 (-sv.transform.localPosition.x - sv.GetComponent<UIPanel>().baseClipRegion.x, 0.0f);
	}
	
	
	public void StartAnimationCard( bool _IsCardAnimation = true )
	{
		if (isLock) {
			return;
		}
		
		if (categoryCard == null || categoryCard.Length <= 0) {
			isCardAnimation = false;
		}
		
		isCardAnimation = _IsCardAnimation;

		if (isCardAnimation) 
		{
			for( int i = 0; i < categoryCard.Length; i++)
			{
				iTween.Stop(categoryCard[i]);
				categoryCard[i].transform.Rotate( Vector3.zero );
			}
				
			StartCoroutine("UpDownAnimationCard");
		}
	}

	/// <summary>
	/// Starts each card's chain 0.2 seconds after the previous one; the chains end only when
	/// iTween.Stop is called on that card.
	/// </summary>
	IEnumerator UpDownAnimationCard()
	{
		for( int i = 0; i < categoryCard.Length; i++)
		{
			UpAnimationCard (categoryCard [i]);
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	void RightAnimationCard(GameObject card)
	{
		// Rocks the card between -aniAngle and +aniAngle on Z together with LeftAnimationCard,
		// which is 14 degrees at the default 7. The card is carried along in oncompleteparams.
		iTween.RotateTo (card,
		                 iTween.Hash("z",-aniAngle,
		            "speed",aniSpeed,"easetype",easeType,
		            "oncomplete","LeftAnimationCard","oncompletetarget",gameObject,"oncompleteparams",card,
		            "delay",delayTime));
	}
	
	void LeftAnimationCard(GameObject card)
	{
		iTween.RotateTo (card,
		                 iTween.Hash("z",aniAngle,
		            "speed",aniSpeed,"easetype",easeType,
		            "oncomplete","RightAnimationCard","oncompletetarget",gameObject,"oncompleteparams",card,
		            "delay",delayTime));
	}
	
	
	void UpAnimationCard(GameObject card)
	{
		// Alternates with DownAnimationCard between local Y aniDistance and -aniDistance, which is
		// 20 units of travel at the default 10, waiting delayTime before each leg.
		iTween.MoveTo (card,
		                 iTween.Hash("y",aniDistance,
		            "speed",aniSpeed,"easetype",easeType,"islocal",true,
		            "oncomplete","DownAnimationCard","oncompletetarget",gameObject,"oncompleteparams",card,
		            "delay",delayTime));
	}
	
	void DownAnimationCard(GameObject card)
	{
		iTween.MoveTo (card,
		               iTween.Hash("y",-aniDistance,
		            "speed",aniSpeed,"easetype",easeType,"islocal",true,
		            "oncomplete","UpAnimationCard","oncompletetarget",gameObject,"oncompleteparams",card,
		            "delay",delayTime));
	}
	
}
