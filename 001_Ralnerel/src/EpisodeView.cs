/*
 * Shows one episode card with its type, title, thumbnail, play or heart button, free or daily
 * ribbon, progress icons and recommendation marker. RefreshView pulls step, episode, permission
 * and play-history data from the platform and redraws everything. StrongAction and
 * StopStrongAction toggle the marker. StartCompleteAction plays a scale-and-fade badge whose end
 * switches the progress icons to the learned look.
 */
using UnityEngine;

public class EpisodeView : MonoBehaviour 
{
	public int levelIndex = 0;
	public string ep_ID;
	public UITexture texture;


	public bool permission = false;
	
	public UILabel labelType;
	public UILabel labelTitle;
	
	public GameObject playButton;
	public GameObject downButton;
	public GameObject heartButton;
	public UILabel 	  labelHeartPoint;
	
	public GameObject spriteFreeRebon;
	public GameObject spriteDailyRebon;

	public UISprite progressIconCenter;
	public UISprite progressIconLeft;
	public UISprite progressIconRight;
	public GameObject stringPosition;
	public UISprite spriteEnsign;
	
	private EpisodeData _EpisodeData;
	public EpisodeData episodeData {
		get { return this._EpisodeData; }
		set { this._EpisodeData = value; }
	}
	
	private StepCellData _StepCellData = null;
	public StepCellData stepCellData {
		get { return this._StepCellData; }
		set { this._StepCellData = value; }
	}
	
	
	/// <summary>
	/// Set by StrongAction so that later RefreshView calls keep the marker on the recommended
	/// episode.
	/// </summary>
	private bool isStrong = false;
	
	void Start()
	{
		downButton.SetActive( false );
	}
	
	void OnDisable(){
		if ( texture.mainTexture == null )
			return;
		
		// Releases the thumbnail texture assigned in RefreshView whenever the card is disabled.
		DestroyImmediate ( texture.mainTexture );
	}
	

	public void ResetView( string epID )
	{
		ep_ID = epID;

		RefreshView ();
	}
	
	public void RefreshView()
	{
		// The episode id resolves to its step id, whose cell data supplies the level used for
		// icons and colors.
		string currentstepID  = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(ep_ID);
		stepCellData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(currentstepID);
		episodeData =  PritevioPlatform.GetTableData().GetEpisodeDataController().GetEpisodeData(ep_ID);
		
		levelIndex = int.Parse(stepCellData.step_Level) ;
		labelType.text = episodeData.ep_type ;
		labelTitle.text = episodeData.ep_title ;
	
		
		SetButtonIcon();
		
		texture.mainTexture = TextureConverter.ThumbNailImageSet(texture , episodeData.ep_id );
		
		
		// The episode counts as learned if the progress record says so, otherwise if local play
		// history does.
		bool playLearned = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetLearningProgress( episodeData.ep_id );
		if( playLearned == false){
			playLearned = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetLocalPlayHistoryData(episodeData.ep_id);
		}
		
	
		
		// While cleared episodes await their completion effect, they are drawn as not learned, so
		// CompleteActionEnd can switch them over when the effect finishes.
		if (true == PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().IsFlowClearEp ()) {
			
			RecommendData rData = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().GetRecommendPlayEpisode().GetRecommendData();
			for( int i = 0; i < rData.clearEpIdList.Count ; i++)
			{	
				if ( ep_ID.Equals( rData.clearEpIdList[i] ) ) {
					playLearned = false;
					break;
				}
			}
			// ep_type_value is zero-based, while the sprite names use one-based type numbers.
			ProgressIconTypeChange( (episodeData.ep_type_value + 1) , playLearned);
			
		}else{
			ProgressIconTypeChange( (episodeData.ep_type_value + 1) , playLearned);
		}
	
		if( isStrong == true){		
			
			RecommendData rData = PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().GetRecommendData ();
			if (ep_ID.Equals( rData.recommendEpId ) == true) {
				stringPosition.SetActive (true);
				
			} else {
				stringPosition.SetActive (false);
			}
			
		
		}else{
			stringPosition.SetActive (false);
		}
		
	}
	
	private void SetButtonIcon()
	{
		playButton.SetActive(true);
		heartButton.SetActive(false);
		
		bool isPublic= PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission(ep_ID);
		// Free takes precedence over daily when both are granted.
		if(isPublic == true)
		{
			bool isFreePublic = PritevioPlatform.PermissionManager.PermissionController.IsFreePermission(ep_ID);
			bool isDaily = PritevioPlatform.PermissionManager.PermissionController.IsDailyFreePermission(ep_ID);
			
			if(true == isFreePublic ){
				spriteFreeRebon.SetActive(true);
				spriteDailyRebon.SetActive(false);
			}else if(true == isDaily ){
				spriteFreeRebon.SetActive(false);
				spriteDailyRebon.SetActive(true);
			}else{
				spriteFreeRebon.SetActive(false);
				spriteDailyRebon.SetActive(false);
			}
		}else
		{
			spriteFreeRebon.SetActive(false);
			spriteDailyRebon.SetActive(false);
			
			playButton.SetActive(false);
			heartButton.SetActive(true);
			// Locked episodes show the heart button with a fixed label of 10.
			labelHeartPoint.text = "10";
		}	
	}
	
	private void ProgressIconTypeChange( int pTypeIndex , bool isChange )
	{
		if(true == isChange ){
			
			 // levelIndex 2 and type 3 give "progress_02_03", "progress_02_L" and "progress_02_R".
			 // The not-learned branch uses level 00, as in "progress_00_03".
			 progressIconCenter.spriteName = "progress_0"+levelIndex + "_0"+pTypeIndex;
			 progressIconLeft.spriteName = "progress_0"+levelIndex + "_L";
			 progressIconRight.spriteName = "progress_0"+levelIndex + "_R";
		}else{
			progressIconCenter.spriteName = "progress_00_0"+pTypeIndex;
			progressIconLeft.spriteName = "progress_00_L";
			progressIconRight.spriteName = "progress_00_R";
		}
	}
	
	
	public void StrongAction()
	{
		RecommendData rData = PritevioPlatform.GetAccountManager ().GetProfileManager ().GetPlayHistoryManager ().GetRecommendPlayEpisode ().GetRecommendData ();
		if (ep_ID.Equals (rData.recommendEpId)) {
			
			isStrong = true;
			stringPosition.SetActive( true );
			// Every card whose id matches the recommendation broadcasts this message.
			Messenger.Broadcast ("ON_MainScene_Recommend");
			
		}
	}
	
	public void StopStrongAction()
	{
		isStrong = false;
		stringPosition.SetActive(false);
	}	
	
	#region complete action
	
	public void StartCompleteAction()
	{
		spriteEnsign.spriteName = "icon_0" + (episodeData.ep_type_value+1).ToString();
		spriteEnsign.color = OBBEVOColor.arrLevelBox [levelIndex];
		spriteEnsign.gameObject.SetActive (true);

		alphaRate = 0f;
		
		// Scales the badge from three times its size down to its current scale over actionTime
		// with an ease-in curve. ChangeAlpa fades it in along the way, and CompleteActionEnd runs
		// at the end.
		iTween.ScaleFrom (spriteEnsign.gameObject,
						  iTween.Hash("scale",spriteEnsign.transform.localScale *3.0f ,
		             "time",actionTime , "easetype",iTween.EaseType.easeInCubic,
		             "oncomplete","CompleteActionEnd","oncompletetarget",gameObject,
		             "onupdate","ChangeAlpa","onupdatetarget",gameObject
		             )
						);
	}
	private float alphaRate = 0f;
	private float actionTime = 1.0f;
	
	void ChangeAlpa()
	{
		// Alpha rises with elapsed time: after 0.5 seconds of a 1-second actionTime it is 0.5, and
		// once t passes 1 the alpha is left as is.
		alphaRate += Time.deltaTime;
		float t = alphaRate / actionTime;
		
		if (t <= 1.0f) {
			spriteEnsign.gameObject.GetComponent<UISprite>().alpha =  t;
		}
	}
	
	void CompleteActionEnd()
	{
		spriteEnsign.gameObject.SetActive (false);
	
		ProgressIconTypeChange ((episodeData.ep_type_value + 1), true);
		// Shakes the parent of the progress icons to draw attention to the icon change.
		GameObject pIcon = progressIconCenter.transform.parent.gameObject;
		iTween.ShakePosition (pIcon, iTween.Hash("amount", new Vector3(0.01f,0.01f,0.01f),"time",0.3f));
	}
	
	

	#endregion
	
}
