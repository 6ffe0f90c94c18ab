/*
 * FlowName.
 * Flow의 이름 열거 
 */
public enum FlowName : int
{
	/// <summary>
	/// The explicit numbers keep each step's int value fixed even if members are reordered or new
	/// ones are inserted. defaultName is 0, the value of an unset field.
	/// </summary>
	defaultName = 0,
	endAllFlow = 1,
	optional_xml = 2,			//적용중..
	login_check = 3,			//적용중..
	account_info = 4,			//적용중..
	playHistory_offLine = 5,	//적용중..
	episode_play_history = 6,	//적용중..
	point = 7,					//적용중..
	permission = 8,				//적용중..
	buy_history = 9,			//적용중..
	report_data = 10,			//적용중..
	quest = 11,					//적용중..
	platformData_setting_end = 12, //적용중..
	production_opening = 13,		//적용중..
	app_push_agree = 14,			//적용중..
	attendance = 15,				//적용중..
	webEventPopupAndQuest = 16,		//적용중..
	recommend = 17,					//적용중..
	promotion_popup = 18,
	promotion_bottom = 19,
	obbevo_main_scene = 20,

	/// <summary>
	/// The last step, numbered 21, comes right after obbevo_main_scene.
	/// </summary>
	popup_usage_agreement = 21
}
