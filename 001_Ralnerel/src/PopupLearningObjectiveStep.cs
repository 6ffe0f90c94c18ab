using UnityEngine;



public class PopupLearningObjectiveStep : PopupComponent {

    public UILabel labelStepNumber;             //스텝 넘버(1,2,3,4,5) 5
    public UILabel labelStepTitle;              //STEP (1,2,3,4,5)
    public UILabel labelStepHeadline;           //스텝 헤드라인
    public UISprite spriteStepHeadLineBox;      //스텝 헤드라인 박스
    public GameObject EpisodeDetailGrid;        //에피소드가 붙는 그리드

    private StepCellData stepCellData;          //에피소드 클릭했을 때 상위 팝업에서 전달받는 데이터 

    public override void ShowPopup() {
        TapjoyLog.PageView("Popup/Step Objective");

        base.ShowPopup();
        PopupAnimationController.PopupAnimation(gameObject, 0.0f);
        ObbevoSoundPlayer.PlaySoundEff("06_event_popup");
    }

    public override void ClosePopup() {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    private void OnEnable() {

    }

    public void RefreshUI(StepCellData stepCell) {

        stepCellData = stepCell;

        SequenceData sequence = PritevioPlatform.GetTableData().GetSequenceDataController().GetSequence(int.Parse(stepCellData.step_Level));    //팝업내 스텝리스트의 상세 데이터의 시퀀스 레벨
        SequenceStepData sequenceStepData = sequence.GetStepData(stepCellData.step_id);    //스텝 레벨과 이에 따른 스텝 Id가 같은 스텝 데이터
        StepData ssd = PritevioPlatform.GetTableData().GetStepDataController().GetStepData(stepCellData.step_id);   //스텝 테이블의 데이터
        
        labelStepNumber.text = stepCellData.step_Num;  //스텝 넘버(1,2,3,4,5) 삽입
        labelStepTitle.text = ssd.step_title;    //STEP (1,2,3,4,5) 삽입
        labelStepHeadline.text = ssd.step_headline;    //스텝 헤드라인 삽입

        labelStepNumber.color = OBBEVOColor.arrLevel[int.Parse(stepCellData.step_Level)];     //스텝 넘버(1,2,3,4,5) 색 지정
        spriteStepHeadLineBox.color = OBBEVOColor.arrLevelBox[int.Parse(stepCellData.step_Level)];    //STEP (1,2,3,4,5) 박스 색 지정
        
        SequenceEpisodeData[] sed = sequenceStepData.GetSequenceEpisodeDataBundle();   //한 스텝 리스트에 속하는 에피소드 데이터 묶음

        EpisodeData[] epBundle = new EpisodeData[4];
        for (int i = 0; i < EpisodeDetailGrid.transform.childCount; i++)
        {
            epBundle[i] = PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(sed[i].episode_id);  //한 스텝 리스트에 속하는 에피소드 데이터의 Id
            EpisodeDetailBox epd = EpisodeDetailGrid.transform.GetChild(i).GetComponent<EpisodeDetailBox>();
            epd.RefreshUI(stepCellData.step_Level, epBundle[i]);
        }
    }

    public void SelectEpisode(GameObject obj) {
        //팝업을 열고
        PritevioPlatform.GetPopupManager().PopupShowEvent("Popup2_LearningObjective_Ep");
        //이벤트를 호출하고
        PopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup2_LearningObjective_Ep");
        ((PopupLearningObjectiveEp)popup).RefreshUI(stepCellData, obj.GetComponent<EpisodeDetailBox>().episodeData); //레벨, 에피소드 아이디 전달
    }
}
