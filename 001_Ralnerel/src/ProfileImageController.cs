using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProfileImageController : MonoBehaviour
{
    WWW www;

    //프로필 이미지 Download Api
    public WWW ImageDownLoadApi(string url)
    {
        // An empty or null URL starts nothing and returns the request from the previous call,
        // which may be null.
        if(string.IsNullOrEmpty(url)) return www;

        string tempurl = "http://" + url;

		Debug.Log(tempurl);

        www = new WWW(tempurl);

		StartCoroutine(WaitForRequestTypeImageUrl(www, url));

        return www;
    }

	static ProfileImageController instance;
	public static ProfileImageController Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
	}

	IEnumerator WaitForRequestTypeImageUrl(WWW www, string url)
	{
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error + " : " + url);
			yield break;
		}

		Debug.Log("통신끝 : " + url);
		Ralnerel.Util.ImageObjectPool.Add(url , www.texture);
	}
}
