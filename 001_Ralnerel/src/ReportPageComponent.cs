using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReportPageComponent : MonoBehaviour
{
    public ReportPageTypeTag reportPageTypeTag;

    Stack<ReportPageComponent> reportPageBundle;

    //스크린은 최대 5개 리포트 << STATISTICS, PLAY_TIME, PLAY_TEST, VOCA_SENTENCE, PLAY_COUNT
    public int currentPageNumber;
    
    /**
     * 이전 페이지 이동
     * 
     * @param                           
     * @return void
     **/
    public virtual void PopPage()
    {
        Debug.Log("PopPage currentPageNumber : " + currentPageNumber);
    }


    /**
     * 페이지 닫기
     * 
     * @param               
     * @return void
     **/
    public virtual void ClosePage()
    {
        Debug.Log("ClosePage currentPageNumber : " + currentPageNumber);


    }

    public void SetStackNumber(int num)
    {
        currentPageNumber = num;
    }

    public void PushThisPage()
    {
        PritevioPlatform.GetPageSelector().GetReportPageHistoryController().PushPage(this);
    }
}
