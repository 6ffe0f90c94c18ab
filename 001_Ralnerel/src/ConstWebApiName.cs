/*
 * Builds each server endpoint at compile time by joining one base address to a dotted method name,
 * so moving the server means changing only csSeverUrl. Because these are const strings, the joined
 * values are copied into every assembly that uses them. Such assemblies keep the old address until
 * they are rebuilt.
 */
using UnityEngine;

/// <summary>
/// Const web API name.
/// 서버 주소 로직
/// </summary>
public static class ConstWebApiName
{
	/// <summary>
	/// The S server URL.
	/// </summary>
	private const string csSeverUrl   = "https://203.0.113.10/";

	/// <summary>
	/// The csapp identifier check.
	/// </summary>
	public const string csAppIdCheck = csSeverUrl + "slp.auth.app";
	
	/// <summary>
	/// The cs version check.
	/// </summary>
	public const string csVersionCheck = csSeverUrl + "sdla.app.ver";

	/// <summary>
	/// The ep list call.
	/// </summary>
	public const string csEpListCall = csSeverUrl + "sdla.episode.list";

	/// <summary>
	/// The cs user create.
	/// </summary>
	public const string csUserCreate = csSeverUrl + "slp.user.account.create";

	/// <summary>
	/// The cs user login.
	/// </summary>
	public const string csUserLogin = csSeverUrl + "slp.user.account.login";

	/// <summary>
	/// The cs account info.
	/// </summary>
	public const string csAccountInfo = csSeverUrl + "slp.user.account.get.info";
	
	/// <summary>
	/// The cs profile edit.
	/// </summary>
	public const string csProfileEdit = csSeverUrl + "slp.user.account.profile.edit";
	
	/// <summary>
	/// The cs profile add.
	/// </summary>
	public const string csProfileAdd = csSeverUrl + "slp.user.account.profile.add";
	
	/// <summary>
	/// The cs profile delete.
	/// </summary>
	public const string csProfileDelete = csSeverUrl + "slp.user.account.profile.delete";
	
	/// <summary>
	/// The cs account allow.
	/// </summary>
	public const string csAccountAllow = csSeverUrl + "slp.user.account.allow.app";
	
	/// <summary>
	/// The cs time limit.
	/// </summary>
	public const string csTimeLimit = csSeverUrl + "slp.user.account.profile.edit.limittime";
	
	/// <summary>
	/// The cs app list.
	/// </summary>
	public const string csAppList = csSeverUrl + "slp.app.list";
	
	/// <summary>
	/// The cs img up load.
	/// </summary>
	public const string csImgUpLoad = csSeverUrl + "slp.user.account.profile.img.upload";
	

	/// <summary>
	/// Uses a slash path instead of a dotted name; ObbevoApiInfo.APP_VERSION_CHECK has the same path
	/// on a different base address.
	/// </summary>
	public const string csAppVerCheck = csSeverUrl + "sen/app/ver";

}
