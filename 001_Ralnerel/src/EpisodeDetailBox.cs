/*
 * Fills an episode summary box from EpisodeData. The type icon is named from the zero-based type
 * value (type 0 gives icon_01), and the box colour is taken from the level string parsed as an
 * index.
 */
using UnityEngine;

public class EpisodeDetailBox : MonoBehaviour
{
	public UISprite spriteEpType;
	public UISprite spriteLevelBox;
	public UILabel labelEpType;
	public UILabel labelEpSummary;
	public EpisodeData episodeData { get; set; }

	void Start()
	{

	}

	public void RefreshUI(string strlevel, EpisodeData epData)
	{
		episodeData = epData;
		labelEpType.text = epData.ep_type;
		labelEpSummary.text = epData.ep_summary;
		spriteEpType.spriteName = "icon_0" + (epData.ep_type_value + 1);
	
		spriteEpType.color = OBBEVOColor.white;
		spriteLevelBox.color = OBBEVOColor.arrLevelBG[int.Parse(strlevel)];
	}
}
