/*
 * @class		ObbevoApiInfo
 * @date		2015.7.20
 */
public static class ObbevoApiInfo
{
	/// <summary>
	/// Private base for every endpoint below; only IMG_URL uses a separate host.
	/// </summary>
	private const string API_URL = "https://api.service.example/";

	/// <summary>
	/// Ends with a slash, so a file name appended directly forms a full address.
	/// </summary>
	public const string IMG_URL = "http://cdn.service.example/obbevo/res/promotion/";


	public const string APP_VERSION_CHECK = API_URL + "sen/app/ver";
	public const string RESOURCE_LIST = API_URL + "sen/app/res";
	public const string EPISODE_PERMISSIONLIST = API_URL + "sen/episode/permlist";
	public const string EPISODE_LEVELLIST = API_URL + "sen/episode/levellist";
	/// <summary>
	/// Unlike the sen/ paths around it, this one uses a dotted name.
	/// </summary>
	public const string PRODUCT_LIST = API_URL + "slp.enProductList";

	public const string BUY_PRODUCT = API_URL + "sen/buy/buyProduct";

	public const string ACTION_LOG = API_URL + "sen/action/log";
	public const string ACTION_LOG_BUNDLE = API_URL + "sen/action/episodeBulkStore";

	public const string EPISODE_PLAY_HISTORY = API_URL + "sen/episode/episodePlayHistory";
	public const string PRODUCT_PERMISSION = API_URL + "sen/etc/productPerm";
	public const string SUBSCRIPTION_FALSE = API_URL + "sen/etc/setSubscribeFalse";
	
	/// <summary>
	/// The two quest endpoints differ only by the List suffix.
	/// </summary>
	public const string QUEST_QUESTINFO = API_URL + "sen/quest/questRequestList";
	public const string QUEST_COMPLETEQUEST = API_URL + "sen/quest/questRequest";

}
