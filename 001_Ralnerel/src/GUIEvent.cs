/// <summary>
/// Holds string names for UI events. General app events sit at the top, with device, native camera
/// and gallery, and resource events in nested structs. Every value begins with "On".
/// </summary>
public struct GUIEvent
{
	public const string OPENNING_ANIMATION_FINISH = "OnOpenningAnimationFinish";

	public const string CHANGE_EDUCATION_LEVEL = "OnChangeEducationLevel";

	public const string CHANGE_PROFILE = "OnChangeProfile";

	public const string CHANGE_DAY = "OnChangeDay";

	public const string LOG_OUT = "OnLogOut";

	public const string CHANGE_DEVICE_LIST = "OnChangeDeviceList";

	public struct Device
	{
		public const string APPLICATION_PAUSE = "OnApplicationPause";

		public const string APPLICATION_RESUME = "OnApplicationResume";

		public const string CHANGE_SCREEN_ORIENTATION = "OnChangeScreenOrientation";

		public const string CHANGE_NETWORK_STATUS = "OnChangeNetworkStatus";
	}

	public struct Native
	{
		public const string CAMERA_SHOT = "OnCameraShot";

		public const string GALLERY_PICK = "OnGalleryPick";
	}

	public struct Resource
	{
		public const string RELEASE = "OnResourceRelease";

		public const string IMAGE_DOWNLOAD_COMPLETE = "OnImageDownloadComplete";

		public const string RESOURCE_DOWNLOAD_COMPLETE = "OnResourceDownloadComplete";

		public const string RESOURCE_DOWNLOAD_FAIL = "OnResourceDownloadFail";

		/// <summary>
		/// Unlike its resource neighbours, this value omits "Download", so use the constant rather
		/// than typing a string built from the field name.
		/// </summary>
		public const string STICKER_DOWNLOAD_COMPLETE = "OnStickerComplete";
	}
}
