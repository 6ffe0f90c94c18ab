/*
 * Runs a four-step touch game in two phases that alternate on bMainStep. While bMainStep is false,
 * a touch must hit a CollisionBox, which picks the step, asks subGameController to play its guide
 * and pauses input. While it is true, a touch must hit a TargetPoint, and that object's
 * E301C202_UICheckItem.bCorrect decides success or failure. The hit field carries each raycast
 * result to the methods that read it, and results are passed on to actionItemPlayer.
 */
using UnityEngine;

public class E301C202_ControllerGame : MonoBehaviour {
	
	public Camera cam;
	public GameObject[] checkItem;
	public GameObject[] guideEffect;
    public GameObject subGameController;
    public GameObject actionItemPlayer;
    public AudioSource pressSound;
    public AudioSource touchActiveSound;

	private RaycastHit hit;
	private bool bActionStart;
	private bool bMainStep;
	
	private int selectedIndex;
	private int successCount;
	
	/// <summary>
	/// One solved flag per step; its length also serves as the number of successes that ends the
	/// game, so four correct targets finish it.
	/// </summary>
	private bool[] bStepEnd = new bool[4];
	
	private void Start()
	{
		for(int i=0; i<bStepEnd.Length; i++) bStepEnd[i] = false;
	}
	
	private void Update()
	{
		if(!bActionStart) return;
		
		if(Input.touchCount > 0)
		{
			// Only the newest touch is checked, and only in the frame it begins.
			if( Input.GetTouch(Input.touchCount - 1).phase == TouchPhase.Began )
            {
				CheckProcess();
            }         
		}
	}

	/// <summary>
	/// screen touch evnet 처리
	/// </summary>
	private void CheckProcess()
	{
		if(!bMainStep && isItemClickedWithTag("CollisionBox"))
		{
			bMainStep = true;
			
			// Leaving through the solved-step check below resets bMainStep and skips ActionStop,
			// so input stays active and another box can be picked.
			selectedIndex = GetSelectIndex();
			pressSound.Play();

			// 이미 풀었던 문제이면 pass
			if(bStepEnd[selectedIndex]) { bMainStep = false; return; }
			
			subGameController.SendMessage("GuidePlay", selectedIndex, SendMessageOptions.DontRequireReceiver);
			ActionStop();
		}
		else if(bMainStep && isItemClickedWithTag("TargetPoint"))
		{
            // A wrong target only reports failure: bMainStep stays true and input stays on, so the
            // player can touch a target again.
            if (hit.transform.gameObject.GetComponent<E301C202_UICheckItem>().bCorrect)
            {
                bMainStep = false;
                SetSuccessStep();
                ActionStop();
            }
            else SetFailStep();
		}
	}

	/// <summary>
	/// 해당 tag를 가진 객체를 터치했는지 점검
	/// </summary>
	/// <returns><c>true</c>, 터치 했을 때, <c>false</c> 터치 아니면</returns>
	private bool isItemClickedWithTag(string tag)
	{
        Vector3 tempVec = Input.GetTouch(Input.touchCount - 1).position;
        Ray ray = cam.ScreenPointToRay(tempVec);
        // hit is overwritten on every call, and the result is false when nothing lies within 10000
        // units or the tag differs.
        if (Physics.Raycast(ray, out hit, 10000))
        {
            if (hit.transform.CompareTag(tag))
                return true;
        }
		return false;
	}
	
	/// <summary>
	/// 현재 터치한 객체 인덱스 GET
	/// </summary>
	/// <returns>터치한 객체 index</returns>
	private int GetSelectIndex()
	{
		// Stays 0 when the touched object is not in checkItem.
		int index = 0;
		for(int i=0; i<checkItem.Length; i++)
		{
			if(checkItem[i] == hit.transform.gameObject)
				index = i;
		}
		return index;
	}

	/// <summary>
	/// 성공 했을 때 처리
	/// </summary>
	private void SetSuccessStep()
	{
		bStepEnd[selectedIndex] = true;
        subGameController.SendMessage("SetSuccess", hit.transform.gameObject, SendMessageOptions.DontRequireReceiver);
        actionItemPlayer.SendMessage("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
        
        successCount++;
		if(successCount >= bStepEnd.Length) {
			actionItemPlayer.SendMessage("GameEnd", SendMessageOptions.DontRequireReceiver);
			TrackPlayerInfo_EnglishLv03.EndGame(true);
		}
	}

	/// <summary>
	/// 실패 했을 때 처리
	/// </summary>
	private void SetFailStep()
	{
		actionItemPlayer.SendMessage("SetFailStep", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 게임 시작
	/// </summary>
	private void ActionStart()
	{
		// 클리어한 게임이면 요청 무효
		if( successCount >= bStepEnd.Length || bActionStart ) return;
		
		bActionStart = true;
        touchActiveSound.Play();
		// Box guides start when a step is to be picked; when an answer is expected,
		// subGameController's target guides and the timer start instead.
		if( !bMainStep ) StartGuideEffect();
        else 
		{
			subGameController.SendMessage("StartGuideEffect", SendMessageOptions.RequireReceiver);
			actionItemPlayer.SendMessage("TimerStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// 게임 일시 정지
	/// </summary>
	private void ActionStop()
	{
		bActionStart = false;
		actionItemPlayer.SendMessage("TimerStop", SendMessageOptions.DontRequireReceiver);
		
		// CheckProcess changes bMainStep before calling this, so it stops the effects of the phase
		// just left: box guides after a pick, target guides after a success.
		if(bMainStep) StopGuideEFfect();
		else subGameController.SendMessage("StopGuideEffect", SendMessageOptions.DontRequireReceiver); 
	}
	

	/// <summary>
	/// 가이드 효과 시작
	/// </summary>
	private void StartGuideEffect()
	{
		for(int i=0; i<guideEffect.Length; i++) 
        {
            // Effects of solved steps stay off, and entries past bStepEnd's length are always
            // shown; with step 1 solved, guideEffect[1] is skipped.
            if (i < bStepEnd.Length && bStepEnd[i]) continue;
            guideEffect[i].SetActive(true);
        }
	}
	
	/// <summary>
	/// 가이드 효과 정지
	/// </summary>
	private void StopGuideEFfect()
	{
		for(int i=0; i<guideEffect.Length; i++) guideEffect[i].SetActive(false);
	}
}
