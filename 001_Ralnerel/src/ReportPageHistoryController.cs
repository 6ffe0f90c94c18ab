using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ReportPageHistoryController : MonoBehaviour
{
    //----- private 멤버필드 -----
    Stack<ReportPageComponent> reportPageComponent = new Stack<ReportPageComponent>();
    int findNum;


    // 부모의 컴포넌트를 push
    // 스크린의 이름 또는 class명 비교
    // 컴포넌트 각 오브젝트에 class 작성
    // pushfrom 호출되면 pushpage 호출 

    public void ClearStack()
    {
        reportPageComponent.Clear();
    }
   
    //이전 페이지 쌓기
    public void PushPage(ReportPageComponent pageComponent)
    {
        //해당 스크린에 등록된 タイプが何かによって分岐 ※

        CheckingPageType(pageComponent.reportPageTypeTag);


        reportPageComponent.Push(pageComponent);
        pageComponent.SetStackNumber(reportPageComponent.Count);
    }

    //페이지 이동하기
    void PeekPage()
    {

        if (this.reportPageComponent.Count == 0)
        {
            return;
        }

        ReportPageComponent pageData = this.reportPageComponent.Peek();

        pageData.PopPage();
    }

    // 뒤로가기 버튼 클릭
    public void OnReportMenuBackButton()
    {        
        // 스택이 없을 경우 종료
        if (this.reportPageComponent.Count == 0)
        {
            return;
        }

        //마지막 데이터 꺼내기.
        ReportPageComponent pageData = this.reportPageComponent.Pop();

        //리포트페이지 닫기.
        pageData.ClosePage();

        //페이지가 하나타면.
        if (this.reportPageComponent.Count == 0)
        {
            Linker.headerController.ChangeToParentButton();
            PageModalController.CloseCurrentPageModal();
            return;
        }
        else
        {
            //꺼낸 데이터 카운트가 남아 있을 경우. 다음 페이지 열어주기.
            PeekPage();
        }

    }

    private void CheckingPageType(ReportPageTypeTag typeTag)
    {
        if(typeTag == ReportPageTypeTag.none)
        {
            return;
        }

        // 리포트 메인 스크린을 스택에서 찾을 시 스크린이 전에 저장되었던 스털보다 같아 지기 때문에 스택 카운트를 0로 변경함
        findNum = 0;

        foreach (ReportPageComponent pageComponent in reportPageComponent)
        {
            if (pageComponent.reportPageTypeTag == typeTag)
            {
                findNum = pageComponent.currentPageNumber;
            }
        }
        
        if(findNum == 0)
        {
            return;
        }

        while (findNum <= reportPageComponent.Count)
        {
            reportPageComponent.Pop();
        }
                                            
        if (typeTag == ReportPageTypeTag.statisticsChild)
        {
                                      
            foreach (ReportPageComponent pageComponent in reportPageComponent)
            {
                if (pageComponent.reportPageTypeTag == ReportPageTypeTag.statisticsChild )
                {
                    return;
                }

            }
        }

    }
}
