using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 C2 shopping cart.
	[Collection("engine")]
	public class E301ShoppingTests : EngineTest
	{
		[Fact]
		public void TappingTheNamedProductPutsItInTheCartAndAnotherOneShakesIt()
		{
			Camera cam = Scene.Cam();
			GameObject controller = new GameObject("Controller");
			controller.SetActive(false);
			E301C2_GameController game = controller.AddComponent<E301C2_GameController>();
			E301C2_ActionItemPlayer player = new GameObject("ActionItemPlayer").AddComponent<E301C2_ActionItemPlayer>();
			player.startActionItem = Scene.Reactor("Start");
			player.successActionItem = Scene.Reactor("Success");
			player.failActionItem = Scene.Reactor("Fail");
			player.endActionItem = Scene.Reactor("End");
			player.waitActionItem = Scene.Reactor("Wait");
			player.waitDelayTime = 100f;
			E301C2_RandomItemIndex random = new GameObject("Random").AddComponent<E301C2_RandomItemIndex>();
			random.itemTotalCount = new int[] { 2, 1, 1, 1 };
			E301C2_TextField text = new GameObject("TextField").AddComponent<E301C2_TextField>();
			text.randomMag = random;
			text.root = new GameObject("Root");
			text.textfield = new GameObject("Label").AddComponent<UILabel>();
			text.moveUpTransform = text.moveDownTransform = Scene.Point("Down", Vector3.zero);
			E301C2_ShoppingCart cart = new GameObject("ShoppingCart").AddComponent<E301C2_ShoppingCart>();
			cart.cart = new GameObject("Cart");
			cart.controller = controller;
			Transform attach = Scene.Point("Attach", new Vector3(0, 1, 8));
			E301C2_CheckItem[] items = new E301C2_CheckItem[2];
			for (int i = 0; i < 2; i++)
			{
				items[i] = new GameObject(i == 0 ? "Microwave" : "Pan").AddComponent<E301C2_CheckItem>();
				items[i].transform.position = new Vector3(i * 4 - 2, 0, 10);
				items[i].index = i;
				items[i].core = Scene.Reactor("Core" + i);
				items[i].successAttachTransform = attach;
				items[i].controller = controller;
				items[i].slideSound = Scene.Sound("Slide");
				Scene.Box("CollisionBox", items[i].transform.position, items[i].transform).tag = "CollisionBox";
			}
			game.cam = cam;
			game.actionItemPlayer = player.gameObject;
			game.guideManager = new GameObject("Guide");
			game.gameItemAttacher = new GameObject("Attacher");
			game.textfield = text.gameObject;
			game.shoppingcart = cart.gameObject;
			game.cartMoveCutscene = Scene.Obj("CartMove", false);
			game.randomItemIndex = random;
			controller.SetActive(true);
			EngineLoop.RunFrames(2);
			Assert.False(player.startActionItem.activeSelf);

			controller.SendMessage("ActionStart");	// the start action's last step
			int asked = text.textfield.text == "Microwave" ? 0 : 1;
			Assert.Equal(items[asked].name, text.textfield.text);
			Scene.Tap(cam, items[1 - asked].gameObject, 3);
			Assert.False(player.failActionItem.activeSelf);
			Assert.False(items[1 - asked].core.activeSelf);
			Assert.True(player.successActionItem.activeSelf);

			Scene.Tap(cam, items[asked].gameObject, 3);
			Assert.False(player.successActionItem.activeSelf);
			EngineLoop.Run(4f);
			Assert.Equal(attach, items[asked].transform.parent);
			Assert.True(game.cartMoveCutscene.activeSelf);
		}
	}
}
