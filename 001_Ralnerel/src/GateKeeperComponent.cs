using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class GateKeeperComponent : MonoBehaviour {

    //그웨이트(Gate Weight. 문지기/수도)
    private ToastPopupComponent tempToastPopupComponent;

    //받을 UIEventTrigger
    private UIEventTrigger targetUIEventTrigger;
    private EventDelegate[] eventDelegateBundle;

    //시간이 모두 지나지 않았다면 기본 이벤트를 실행하지 못하게 하기 위한 체크 변수
    public bool gatekeeperLive = true;

    public static bool activeGateKeeper = true;

    void Start () {
	    Setup();
	}

    void Setup()
    {
        activeGateKeeper = true;

        targetUIEventTrigger = GetComponent<UIEventTrigger>();           

        //강제로 넣어줘야 하는 이벤트
        EventDelegate eventOne = new EventDelegate(this, "ImplementGatekeeper");
        EventDelegate eventTwo = new EventDelegate(this, "OnTargetEventOnClick");
        EventDelegate eventThree = new EventDelegate(this, "StopGatekeeper");

        //넣어야 하는 이벤트리스트에 추가(등록)
        targetUIEventTrigger.onPress.Add(eventOne);
        targetUIEventTrigger.onPress.Add(eventTwo);
        targetUIEventTrigger.onRelease.Add(eventThree);


        //UIEventTrigger onClick에 강제로 넣어줘야 하는 이벤트 배열
        eventDelegateBundle = new EventDelegate[targetUIEventTrigger.onClick.Count];

        //등록된 스크립트 복사
        targetUIEventTrigger.onClick.CopyTo(eventDelegateBundle); //UIEventTrigger의 이벤트 체인에서 스크립트를 가저옴   

        //기존~등록된 스크립트 제거
        targetUIEventTrigger.onClick.Clear();
   
    }

    public void ImplementGatekeeper()
    {
        if (!activeGateKeeper)
        {
            //문지기 기능 비활성화
            targetUIEventTrigger.onClick.AddRange(eventDelegateBundle); //UIEventTrigger에서 가저온 이벤트 체인을 넣어줌
            EventDelegate.Execute(targetUIEventTrigger.onClick);

            targetUIEventTrigger.onClick.Clear(); //처리 후 초기화
            return;
        }


        //Gate가 모자란 경우
        if (tempToastPopupComponent != null)
        {
            tempToastPopupComponent.ClosePopup();
        }
        tempToastPopupComponent = null;

        tempToastPopupComponent = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup3 ToastGatekeeper");
        ToastPopupController.Show("Popup3 ToastGatekeeper", true);

        //코루틴 활성화
        StartCoroutine("CheckLock");
    }

    public void StopGatekeeper()
    {
        if (tempToastPopupComponent != null)
        {
            tempToastPopupComponent.SlowClosePopup();
        }
        tempToastPopupComponent = null;

        if (gatekeeperLive)
        {
            //GateKeeper 작동
            StopCoroutine("CheckLock");
        }

        StopCoroutine("TargetEventOnClick");

        gatekeeperLive = true;
    }

    IEnumerator CheckLock()
    {
        yield return new WaitForSeconds(1.5f);
        gatekeeperLive = false;
    }

    bool CheckGatekeeper()
    {
        return gatekeeperLive;
    }

    public void OnTargetEventOnClick()
    {
        StartCoroutine("TargetEventOnClick");
    }

    IEnumerator TargetEventOnClick()
    {
        while (CheckGatekeeper())
        {
            yield return null;
        }

        targetUIEventTrigger.onClick.AddRange(eventDelegateBundle); //UIEventTrigger에서 가저온 이벤트 체인을 넣어줌
        EventDelegate.Execute(targetUIEventTrigger.onClick);

        //Gate가 본연의 일을 하고 제거된경우
        if (tempToastPopupComponent != null)
        {
            tempToastPopupComponent.ClosePopup();
        }
        tempToastPopupComponent = null;

        targetUIEventTrigger.onClick.Clear(); //처리 후 초기화

        gatekeeperLive = true;
    }


}
