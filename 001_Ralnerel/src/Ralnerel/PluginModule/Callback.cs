namespace Ralnerel.PluginModule {

	/// <summary>
	/// Native plug-in callback.
	/// 네이티브 플러그인 결과를 받는 콜백
	/// </summary>
	public delegate void Callback<T>(T result);
}
