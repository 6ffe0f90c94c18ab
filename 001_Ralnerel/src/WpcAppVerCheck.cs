/*
 * Extends the base parameters with the current app version and country. The base constructor first
 * adds app_id, client_uid and os, then this constructor adds c_ver and country, giving five
 * entries in all.
 */
using UnityEngine;

public class WpcAppVerCheck : WebParameterConForVerCheck
{
	//3. Request Parameter
	
	/*
	app_id		App ID를 나타냅니다. 	O	포함 -> X필요, 자동적으로 지정됨.
	client_uid	Client UID입니다. 	O	포함
	os		Device Platform 입니다. 	O	포함
	c_ver		현재의 App Version입니다. 	O	포함
	country		국가 코드입니다. 	O	포함
	*/

	public WpcAppVerCheck(string mAppId, string mClientUid, string mOs, string mC_ver, string mCountry):base(mAppId, mClientUid, mOs)
	{
		//자동적으로 Base class 생성자 호출!!!!!!!!!!!!!!!!!!!
		AppVerCheckParameter(mC_ver, mCountry);
	}

	protected override void WepParameterSet()
	{
		base.WepParameterSet();
	}
	
	protected override void DebugLog()
	{
		base.DebugLog();
	}
	
	/// <summary>
	/// The method is public, but a second call throws ArgumentException because both keys already
	/// exist.
	/// </summary>
	public void AppVerCheckParameter(string mC_ver, string mCountry)
	{
		Debug.Log("AppVerCheckParameter");

		webParameterTable.Add("c_ver", mC_ver);
		webParameterTable.Add("country", mCountry);
		
		string a = webParameterTable["c_ver"];
		string b = webParameterTable["country"];
		
		Debug.Log("c_ver : " + a + ", country : " + b);
	}
}
