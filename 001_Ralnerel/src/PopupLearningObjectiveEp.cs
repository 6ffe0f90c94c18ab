using UnityEngine;

public class PopupLearningObjectiveEp : PopupComponent {

    public UILabel labelStepNumber; //STEP_01
    public UILabel labelStepTitle;  //스텝의 타이틀

    public UISprite spriteEpTypeValue;  //에피소드의 타입을 알려주는 아이콘 
    public UILabel labelEpType; //에피소드 타입
    public UILabel labelEpTitle;    //e101같은 에피소드 아이디와 에피소드 타이틀

    public UISprite spriteHeadLineBox;  //스텝 박스
    public UITexture texEpImg;  //에피소드 썸네일
    public UISprite[] spriteLevelBox;   //레벨 박스
    public UILabel[] labelLevelBox; //레벨
    public UILabel labelStepHeadline;   //스텝 한줄평
    public UILabel labelObjective;  //Objective
    public UILabel[] labelObjectiveArray;   //에피소드 별 Objective

    private StepCellData stepCellData;  //각 스텝별 정보
    private EpisodeData episodeData;    //에피소드 테이블의 데이터

    private void OnDisable() {  //페이지 해제 시 썸네일 데이터를 해재 해줌
        if (texEpImg.mainTexture == null) return;
        DestroyImmediate(texEpImg.mainTexture);
        Resources.UnloadUnusedAssets();
    }

    private void Start() {

    }

    public override void ShowPopup() {
        TapjoyLog.PageView("Popup/Episode Objective");

        base.ShowPopup();
        PopupAnimationController.PopupAnimation(gameObject, 0.0f);
        ObbevoSoundPlayer.PlaySoundEff("06_event_popup");
    }

    public override void ClosePopup() {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");

        PopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup1_LearningObjective_Step");
        ((PopupLearningObjectiveStep)popup).RefreshUI(stepCellData);
    }

    public void RefreshUI(StepCellData stepCell, EpisodeData epData) {
        stepCellData = stepCell;
        episodeData = epData;

        labelStepNumber.text = stepCellData.step_Num;   //스텝 레벨을 넘버링
        labelStepTitle.text = stepCellData.step_title; //스텝의 타이틀 String
        
        spriteEpTypeValue.spriteName = "icon_0" + (episodeData.ep_type_value+1); //소리내어 읽기,듣고 따라 쓰기,말하기,쓰기 중에서 에피소드 타입의 종류를 알려주는 아이콘
        spriteEpTypeValue.color = OBBEVOColor.arrLevel[int.Parse(stepCellData.step_Level)]; // 스텝 레벨값 기준으로 소리내어 읽기 타입의 아이콘 색상 변경
        
        labelEpType.text = episodeData.ep_type;   //소리내어 읽기,듣고 따라 쓰기,말하기,쓰기 중에서 에피소드 타입의 종류를 알려주는 String
        labelEpTitle.text = episodeData.ep_title;   // e101 같은 에피소드 아이디와 에피소드 타이틀
        spriteHeadLineBox.color = OBBEVOColor.arrLevelBox[int.Parse(stepCellData.step_Level)]; //스텝 박스 색상
        texEpImg.mainTexture = TextureConverter.ThumbNailImageSet(texEpImg, epData.ep_id);  //에피소드 썸네일
        
        for (int i = 0; i < spriteLevelBox.Length; i++) {
            spriteLevelBox[i].color = OBBEVOColor.arrLevelBG[int.Parse(stepCellData.step_Level)]; //스텝 레벨 넘버 박스 색상
            labelLevelBox[i].color = OBBEVOColor.white;    //스텝 레벨값 색상
        }

        labelStepHeadline.text = episodeData.ep_headline;   //스텝 한줄평
        labelObjective.text = episodeData.ep_objecitve; //스텝 에피소드 objective
        
        labelObjectiveArray[0].text = episodeData.ep_objective1;    //Objective 1
        labelObjectiveArray[1].text = episodeData.ep_objective2;    //Objective 2
        labelObjectiveArray[2].text = episodeData.ep_objective3;    //Objective 3
    }
}
