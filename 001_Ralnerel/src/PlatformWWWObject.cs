/*
 * Wraps one WWW request together with a time-out flag and exposes success, response text and error
 * for parsing.
 */
using UnityEngine;

public class PlatformWWWObject  {

    private UnityEngine.WWW unityWWW;

    public PlatformWWWObject()
	{
		unityWWW = null;

		SuccessWWWText = string.Empty;
		ErrorMessage = string.Empty;

		TimeOutError = false;
	}

    public UnityEngine.WWW UnityWWW
	{
		get
		{
			return unityWWW;
		}
	}
	
	public string SuccessWWWText { get; private set; }
	public string ErrorMessage { get; private set; }

	public bool TimeOutError { get; private set; }

    public void SetWWWData(UnityEngine.WWW www)
	{
        unityWWW  = www;
		// Clearing the flag means a retried WWW is judged on its own result.
		TimeOutError = false;
	}


	public void SetTimeOutError()
	{
		TimeOutError = true;
	}

	public bool IsSuccess()
	{
        if (UnityWWW == null || TimeOutError)
		{
			return false;
		}
		
		// Also caches the text or the error; Parsing reads SuccessWWWText after this call.
		if (UnityWWW.error == null)
		{
			ErrorMessage = string.Empty;
			
			SuccessWWWText = UnityWWW.text;

			return true;
		}
		ErrorMessage = UnityWWW.error;
		
        return false;
	}
}
