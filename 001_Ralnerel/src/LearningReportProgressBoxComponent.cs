/*
 * One box in a step's progress row. Title boxes (typeTitle) show the step number and title; the
 * others show the episode thumbnail, tinted by completion. Refresh stores the episode id so
 * OnEnable can reload a thumbnail that OnDisable dropped.
 */
using UnityEngine;

public class LearningReportProgressBoxComponent : MonoBehaviour {

	public UILabel stepNum;
	public UILabel stepTitle;
	public bool typeTitle;
	private bool bComplete;

	public UITexture texture;
	public UISprite tileBg;

	private string ep_ID = string.Empty;

	void OnEnable()
	{
		// Reloads only when a texture component exists, Refresh has stored an id, and no image is
		// assigned.
		if((null != texture) && 0 < ep_ID.Length && null == texture.mainTexture)
		{
			texture.mainTexture = TextureConverter.ThumbNailImageOrigin(texture, ep_ID);
		}
	}

	void OnDisable()
	{
		if(texture != null)
		{
			if(texture.mainTexture == null)
			{
				return;
			}
			
			// Only clears the reference; the texture object is not destroyed here.
			texture.mainTexture = null;
		}
	}

	public void Refresh(string pStepNum, string pStepTitle, string epId,bool complete ,string level)
	{
		ep_ID = epId;

		// level must be numeric and a valid index into OBBEVOColor.arrLevel.
		int levelVaule = int.Parse(level);

		if(typeTitle)
		{
			stepNum.text = pStepNum;
			stepNum.color =OBBEVOColor.arrLevel[levelVaule];
			stepTitle.text = pStepTitle;
		}
		else
		{
			if(complete)
			{
				TransformStateOnComplete(epId, levelVaule);
			}
			else
			{
				TransformStateNotComplete(epId, levelVaule);
			}
		}
	}

	private void TransformStateOnComplete(string texEpId, int level)
	{
		bComplete = true;
		tileBg.color = OBBEVOColor.arrLevel[level];
		if ( texture != null )
		{
			texture.mainTexture = TextureConverter.ThumbNailImageOrigin(texture, texEpId);
			Color titleColor = new Color(1f,1f,1f,1f);
			texture.color = titleColor;
		}
	}
	
	private void TransformStateNotComplete(string texEpId, int level)
	{
		bComplete = false;
		tileBg.color = OBBEVOColor.lightColor; 
		if ( texture != null )
		{
			texture.mainTexture = TextureConverter.ThumbNailImageOrigin(texture, texEpId);
			// An incomplete episode gets a gray, partly transparent tint over the light tile; a
			// complete one gets full white over the level color.
			Color titleColor = new Color(0.5882353f,0.5882353f,0.5882353f,0.5882353f);
			texture.color = titleColor;
		}
	}

	public void OnClick()
	{
		if(!bComplete)
		{
			return;
		}
		Debug.Log("ByeBye");
	}
}
