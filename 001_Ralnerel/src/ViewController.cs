using UnityEngine;

public class ViewController : UnityEngine.MonoBehaviour 
{
	/// <summary>
    /// 구글 로그 전송
    /// </summary>
	public virtual void CheckGoogleLog()
	{
		GASendLog.PopupCloseCallBackLog();
	}
}
