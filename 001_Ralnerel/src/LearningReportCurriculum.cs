/*
 * Fills a curriculum summary for one level with localized texts and level colors, then aligns its
 * horizontal list. Refresh builds each localization key from the level number and colors the
 * background, the icons and the title from OBBEVOColor.arrLevel[level]. Both Refresh and OnEnable
 * start the same delayed layout coroutine.
 */
using UnityEngine;
using System.Collections;

public class LearningReportCurriculum : MonoBehaviour {

	public UISprite textBoxBg;

	public UISprite icon;
	public UISprite icon2;
	public UISprite icon3;
	public UISprite icon4;

	public UILabel titleLabel;
	public UILabel levelTargetLabel;
	public UILabel levelContentLabel;
	public UILabel vocaContentLabel;
	public UILabel senContentLabel;
	public UILabel phoContentLabel;
	public UILabel songContentLabel;

	public UIScrollView scrollView;
	public UIGrid grid;

	void OnEnable()
	{
		StartCoroutine("RePositioncoroutine");
	}

	/// <summary>
	/// After a short wait it compares the panel width with cell width times child count. Three
	/// cells 200 wide make 600, so an 800-wide panel centers them; wider content is left-aligned so
	/// it can scroll.
	/// </summary>
	IEnumerator RePositioncoroutine()
	{
		yield return new WaitForSeconds(0.01f);
		float itemsWidth = grid.cellWidth * grid.GetChildList().Count;
		if( scrollView.GetComponent<UIPanel>().width > itemsWidth)
		{
			scrollView.contentPivot = UIWidget.Pivot.Center;
		}
		else
		{
			scrollView.contentPivot = UIWidget.Pivot.Left;
		}
		grid.Reposition();
		scrollView.ResetPosition();
	}

	public void Refresh(int level)
	{
		// Keys differ in casing and wording per section; level 3 gives "level3",
		// "Level3_target_full" and "Vocab_lv3".
		string vocaId = "level"+level.ToString();
		titleLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		vocaId = "Level"+level.ToString()+"_target_full";
		levelTargetLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		vocaId = "Level"+level.ToString()+"_contents_full";
		levelContentLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		vocaId = "Vocab_lv"+level.ToString();
		vocaContentLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		vocaId = "Sentence_lv"+level.ToString();
		senContentLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		vocaId = "Phonics_lv"+level.ToString();
		phoContentLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		vocaId = "Song_lv"+level.ToString();
		songContentLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId(vocaId);

		// level must be a valid index into OBBEVOColor.arrLevel.
		textBoxBg.color = OBBEVOColor.arrLevel[level];

		icon.color = OBBEVOColor.arrLevel[level];
		icon2.color = OBBEVOColor.arrLevel[level];
		icon3.color = OBBEVOColor.arrLevel[level];
		icon4.color = OBBEVOColor.arrLevel[level];

		titleLabel.color = OBBEVOColor.arrLevel[level];

		StartCoroutine("RePositioncoroutine");
	}
}
