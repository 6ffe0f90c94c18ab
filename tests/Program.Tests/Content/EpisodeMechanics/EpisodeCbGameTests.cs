using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>Episode games on the Cb framework (101c1: drag an item into its box).</summary>
	[Collection("engine")]
	public class EpisodeCbGameTests : EngineTest
	{
		[Fact]
		public void DraggingTheItemIntoItsBoxAnswersTheGameAndPlaysTheSuccessItem()
		{
			Scene.Cam(new Vector3(0f, 0f, -10f));
			CbMiniGameMgr mgr = Scene.Tagged("MiniGameMgr", "MiniGameMgr").AddComponent<CbMiniGameMgr>();
			GameObject toy = Scene.Box("Toy", new Vector3(-5f, 0f, 0f));
			toy.AddComponent<Rigidbody>().useGravity = false;
			GameObject box = Scene.Box("ToyBox", new Vector3(3f, 0f, 0f));
			box.GetComponent<BoxCollider>().isTrigger = true;
			box.AddComponent<CbCheckItem_101c1>().dragItem = toy;
			GameObject cheer = new GameObject("Cheer");
			GameObject itemObject = new GameObject("GameItem");
			CbGameItem_Main_101c1 item = itemObject.AddComponent<CbGameItem_Main_101c1>();
			item.checkItems.Add(box);
			item.success_InteractionItems.Add(Scene.Hider("SuccessItem", 0f, cheer));
			mgr.miniGameItems.Add(itemObject);
			EngineLoop.Run(0.5f);
			Assert.True(box.activeSelf);

			toy.transform.position = box.transform.position;
			EngineLoop.Run(0.2f);
			Assert.False(box.activeSelf);
			Assert.Equal(1, item.CurrentCount);
			Assert.False(cheer.activeSelf);
			EngineLoop.Run(2.5f);
			Assert.False(mgr.gameObject.activeSelf);
		}
	}
}
