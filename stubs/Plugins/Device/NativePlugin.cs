// Stand-in for the app's native device plug-in (the Android/iOS side behind RalnerelApplicationContext.native): holds its API.
namespace Ralnerel.PluginModule
{
	public class NativePlugin
	{
		public readonly NativeApi api = new NativeApi();
	}
}
