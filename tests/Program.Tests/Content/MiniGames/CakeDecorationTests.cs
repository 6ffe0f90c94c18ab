using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Cake decoration saved across scenes (105C1).
	[Collection("engine")]
	public class CakeDecorationTests : EngineTest
	{
		[Fact]
		public void TheChosenFruitsShowAgainOnTheCakeInTheNextScene()
		{
			GameObject cake = new GameObject("Cake");
			cake.AddComponent<SaveDecoCake_105C1>();
			cake.SendMessage("SaveAction", "grape");
			cake.SendMessage("SaveAction", "kiwi");
			Application.LoadLevel("E105_C2");
			EngineLoop.RunFrames(1);

			RestoreDecoCake_105C1 restore = new GameObject("CakeAgain").AddComponent<RestoreDecoCake_105C1>();
			restore.fruit01 = Scene.Objs("Fruit1_", 3);
			restore.fruit02 = Scene.Objs("Fruit2_", 3);
			restore.fruit03 = Scene.Objs("Fruit3_", 3);
			restore.topDeco = Scene.Objs("Top", 3);
			restore.SendMessage("DecoAction");

			Assert.True(cake == null);
			Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(restore.fruit01, f => f.activeSelf));
			Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(restore.fruit02, f => f.activeSelf));
			Assert.True(restore.fruit03[0].activeSelf);
			Assert.True(restore.topDeco[0].activeSelf);
			Assert.False(PlayerPrefs.HasKey("CakeDeco01_105C1"));
		}
	}
}
