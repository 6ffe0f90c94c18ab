using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class CameraAccessiOS : MonoBehaviour 
{
	[DllImport ("__Internal")]
	private static extern string _RequestCam ();
	
	[DllImport ("__Internal")]
	private static extern string _RequestPhotoLib();
	
	[DllImport ("__Internal")]
	private static extern string _ImagePickerGetPath();
	
	[DllImport ("__Internal")]
	private static extern int _ImagePickerGetCalllCount();
	
	private Texture2D _targetTexture;
	private Texture2D pictureTex;
	private WWW fileRequest;
	
	private static CameraAccessiOS instance;
	
	public static CameraAccessiOS Instance
	{
		get
		{
			if(!instance)
			{
				instance = FindObjectOfType(typeof(CameraAccessiOS)) as CameraAccessiOS;
				
				if(!instance)
				{
					var container = new GameObject();
					container.name = "CameraAccessContainer";
					instance = container.AddComponent(typeof(CameraAccessiOS)) as CameraAccessiOS;
				}
			}
			return instance;
		}
	}
	
	public event Ralnerel.PluginModule.Callback<Texture2D> getPicture;
	
	public void LoadImage(string path)
	{		
		StartCoroutine( LoadImageFromPath(path) );
	}
	
	private IEnumerator LoadImageFromPath(string path)
	{
		pictureTex = new Texture2D(1, 1);

		Debug.Log("Picture Path : " + path);
		
		if (System.IO.File.Exists(path))
		{
			yield return StartCoroutine( RequestPicture(path) );

			if (fileRequest.bytes.Length > 0)
			{
				fileRequest.LoadImageIntoTexture(pictureTex);	
				getPicture(pictureTex);
			}
			else
			{
				pictureTex = null;
			}
		}
		else
		{
			pictureTex = null;
		}
	}
	
	private IEnumerator RequestPicture(string path)
	{
		fileRequest = new WWW("file://" + path);
		
		while (!fileRequest.isDone)
		{
			yield return null;
		}
		
		Debug.Log("Req complete <GetPicture>"); 
	}
	
	/* UI */
	public void RequestCam()
	{
		_RequestCam ();
	}
	
	public void RequestPhotoLib()
	{
		_RequestPhotoLib ();
	}
	
	public static string ImagePickerGetPath()
	{
		Debug.Log("ImagePickerGetPath : " + _ImagePickerGetPath());
		return _ImagePickerGetPath ();
	}
	
	public static int ImagePickerGetCalllCount()
	{
		return _ImagePickerGetCalllCount();
	}
	
	private static void InstallPlatform()
	{
	}
}
