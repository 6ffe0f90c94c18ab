namespace Program.Tests.Content
{
	/// <summary>An engine test that also starts from the app's first episode state (World statics kept across scenes).</summary>
	public abstract class ContentTest : EngineTest
	{
		protected ContentTest()
		{
			World.loadedLevelName = string.Empty;
			World.index_Category = -1;
			World.index_Episode = -1;
			World.clickPackageIndex = -1;
			World.PritevioXmlInfos.Clear();
			World.bDontQuit = false;
			e205W2_GameIndexInfo.gameIndex = new int[3];
		}
	}
}
