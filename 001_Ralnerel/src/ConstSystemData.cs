using UnityEngine;

public static class ConstSystemData
{
// Scene Name
	
	public const string OFFLINE_MODE_RESULT =				"serverRequestFail"; 
    public const string systemStatePlay =					"Play"; 
    public const string systemStateDownLoad =				"DownLoad";
	
	// DLA 씬명 배열들 인덱스에 접근이 아닌 경우 여기로
    public const string SCENE_NAME_SPLASH =					"OBBEVO_SplashScene";
	public const string SCENE_NAME_PLATFORM_MAIN =			"Obbevo_Main_Scene";
	public const string SCENE_NAME_PLATFORM_DOWNLOAD =		"OBBEVO_DownLoadScene";
	
// Shop
	public const string BUY_CASH = 						"CASH";
	public const string BUY_POINT =						"POINT";
	
	public const string TEXTURE_DIRECTORY = "ThumbnailIcon/";		// 비디오 플레이어와 동일하게 아이콘타입은 플레이어에서 사용
	public const string RECEIPT_NONE = "none";
	
	public static bool playPreview = false;		// 개발 및 QA 편의를 위해 플레이 프리뷰 설정
}
