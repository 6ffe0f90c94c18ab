using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// E301 C6 dice and drag items onto slots.
	[Collection("engine")]
	public class E301DragOntoSlotTests : EngineTest
	{
		static E301C6_DragItem Item(string name, int index, Vector3 at, Transform attach, AudioSource sound)
		{
			GameObject go = Scene.Box(name, at);
			go.tag = "CollisionBox";
			go.AddComponent<MeshRenderer>();
			E301C6_DragItem item = go.AddComponent<E301C6_DragItem>();
			item.index = index;
			item.attachTransform = item.parentTransform = new Transform[] { attach };
			item.successEffect = Scene.Obj(name + "Effect", false);
			item.pressSound = item.successSound = item.failSound = sound;
			return item;
		}

		static void Drag(Camera cam, GameObject from, GameObject to)
		{
			Vector3 a = cam.WorldToScreenPoint(from.transform.position), b = cam.WorldToScreenPoint(to.transform.position);
			Input.PointerDown(new Vector2(a.x, a.y));
			EngineLoop.RunFrames(2);
			Input.PointerMove(new Vector2(b.x, b.y));
			EngineLoop.RunFrames(2);
			Input.PointerUp();
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void DroppingTheDicesWordOnASlotAttachesItAndAnotherWordFliesBack()
		{
			Camera cam = Scene.Cam();
			cam.transform.position = new Vector3(0, 0, -10);
			E301C6_ActionItemPlayer player = new GameObject("ActionItemPlayer").AddComponent<E301C6_ActionItemPlayer>();
			player.startActionItem = Scene.Reactor("Start");
			player.pressActionItem = Scene.Reactor("Press");
			player.successActionItem = Scene.Reactor("Success");
			player.failActionItem = Scene.Reactor("Fail");
			player.waitDelayTime = 100f;
			Transform attach = Scene.Point("Attach", new Vector3(0, 3, 0));
			GameObject slot = Scene.Box("Slot", new Vector3(0, 3, 0.5f));
			slot.tag = "TargetPoint";
			E301C6_TriggerChecker checker = slot.AddComponent<E301C6_TriggerChecker>();
			checker.boundaryEffect = Scene.Obj("Boundary", false);
			E301C6_GameController game = new GameObject("Game").AddComponent<E301C6_GameController>();
			game.cam = cam;
			game.actionItemPlayer = player.gameObject;
			game.triggerChecker = new GameObject[] { slot };
			game.dragInduceEff = Scene.Obj("DragInduce", false);
			game.touchActiveSound = Scene.Sound("Sound");
			E301C6_DragItem wrong = Item("item_Pen", 4, new Vector3(-2, -2, 0), attach, game.touchActiveSound);
			E301C6_DragItem right = Item("item_Apple", 0, new Vector3(2, -2, 0), attach, game.touchActiveSound);
			EngineLoop.RunFrames(2);
			Assert.False(player.startActionItem.activeSelf);

			game.SendMessage("ActionStart");	// the dice has rolled
			Drag(cam, wrong.gameObject, slot);
			Assert.False(player.pressActionItem.activeSelf);
			Assert.False(player.failActionItem.activeSelf);
			EngineLoop.Run(1.2f);
			Assert.True(new Vector3(-2, -2, 0) == wrong.transform.position);
			Assert.True(wrong.collider.enabled);

			Drag(cam, right.gameObject, slot);
			Assert.False(player.successActionItem.activeSelf);
			Assert.False(right.gameObject.activeSelf);
			Assert.True(right.successEffect.activeSelf);
			Assert.True(checker.isAttachItem());
			Assert.Equal(1, attach.childCount);
			Assert.True(attach.position == attach.GetChild(0).position);
		}
	}
}
