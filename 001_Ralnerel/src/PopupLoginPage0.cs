using UnityEngine;

public class PopupLoginPage0 : PopupComponent {
    public UILabel stepTitleNumberText;     //스텝 제목
    public UILabel stepTitleText;           //스텝 타이틀
    public UILabel stepHeadlineText;        //스텝 헤드라인

    public UILabel [] UILabelEptypeBundle;    //에피소드 일종의 종류(읽기,듣기,말하기,쓰기) LabelEpArray
    public UILabel [] UILabelEpSummaryBundle; //각각의 에피소드 요약

    //에피소드 타입 라벨
    public UILabel epTypeText0;
    public UILabel epTypeText1;
    public UILabel epTypeText2;
    public UILabel epTypeText3;

    //에피소드 요약 라벨
    public UILabel epSummaryText0;
    public UILabel epSummaryText1;
    public UILabel epSummaryText2;
    public UILabel epSummaryText3;

    public override void ShowPopup() {
        base.ShowPopup();
    }

    public override void ClosePopup() {
        base.ClosePopup();
    }

    private void OnEnable() {
        gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        RefreshUI(1, "e101"); //Step1에 SepII 중 첫번재 (Step1에 e101)
    }

    public void RefreshUI(int level, string stepId) {
        SequenceData seqData = PritevioPlatform.GetTableData().GetSequenceDataController().GetSequence(level);
        SequenceStepData seqStepData = seqData.GetStepData(stepId);
        SequenceEpisodeData[] seqEpDataBundle = seqStepData.GetSequenceEpisodeDataBundle();
        StepData stepData = PritevioPlatform.GetTableData().GetStepDataController().GetStepData(stepId);

        stepTitleNumberText.text = stepData.step_title;   //(ex> STEP_01) 스텝에 해당하는 숫자
        stepHeadlineText.text = stepData.step_headline;   //스텝의 한줄평 

        //팝업내 에피소드 개별 라벨 리프레쉬
        EpisodeData[] epDataArray = new EpisodeData[4];
        for (int i = 0; i < 4; i++) {
            epDataArray[i] = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(seqEpDataBundle[i].episode_id);
            UILabelEptypeBundle[i].text = epDataArray[i].ep_type;   //ex> 소리내어 읽기
            UILabelEpSummaryBundle[i].text = epDataArray[i].ep_summary; //ex> 단어 3개
        }
    }
}
