/*
 * Shows a fixed color-tagged message with its [p0] placeholder replaced by strPastTime followed by
 * "min". Because strPastTime is reset to "10" on every show, the label always reads 10min.
 */
using UnityEngine;

public class PopupStudyLimit : PageModalComponent
{
    public GameObject objDummyProfileImage;
    public UITexture texProfileImg;
    public UILabel labelPastTime;
    public string strPastTime = "10";

    public override void ShowPopup()
    {
        base.ShowPopup();
        strPastTime = "10";
        labelPastTime.text = "[473C35]약속한 학습 시간\n[-][fe5a34][p0][-][473C35]이 지나\n오늘은 더 이상 학습할 수 없어요.[-]";
        labelPastTime.text = labelPastTime.text.Replace("[p0]", strPastTime + "min");
    }

    public override void HidePopup()
    {
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    public void SelectUnLimmitStudy()
    {
    }

    void Start()
    {

    }
}
