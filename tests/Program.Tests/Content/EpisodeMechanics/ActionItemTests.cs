using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	/// <summary>The CbActionItem chain (message, delay, one ActionPlay).</summary>
	[Collection("engine")]
	public class ActionItemTests : EngineTest
	{
		[Fact]
		public void ActionStartMovesTheObjectOntoItsTargetAfterTheDelay()
		{
			GameObject ball = new GameObject("Ball");
			GameObject goal = new GameObject("Goal");
			goal.transform.position = new Vector3(4f, 2f, 0f);
			GameObject action = new GameObject("MoveAction");
			CbActionItem_MoveObject move = action.AddComponent<CbActionItem_MoveObject>();
			move.obj_Move = ball;
			move.posTarget = goal.transform;
			move.delayTime = 0.5f;
			move.movingTime = 1f;
			EngineLoop.RunFrames(1);

			action.BroadcastMessage("ActionStart");
			EngineLoop.Run(0.4f);
			Assert.Equal(Vector3.zero, ball.transform.position);

			EngineLoop.Run(1.4f);
			Assert.True(Vector3.Distance(goal.transform.position, ball.transform.position) < 0.01f);
		}

		[Fact]
		public void DropObjectsWithoutALiftHeightLiftsByTheDefaultAndDropsEachChildBackToItsPlace()
		{
			GameObject shelf = new GameObject("Shelf");
			shelf.transform.position = new Vector3(0f, 1f, 0f);
			GameObject apple = Scene.Child(shelf, "Apple", 2f, 3f);
			GameObject action = new GameObject("DropAction");
			CbActionItem_DropObjects drop = action.AddComponent<CbActionItem_DropObjects>();
			drop.obj_Move = shelf;
			drop.delayTime = 0.2f;
			drop.movingTime = 0.5f;
			EngineLoop.RunFrames(1);
			Assert.Equal(2.5f, shelf.transform.position.y, 3);
			Assert.Equal(4.5f, apple.transform.position.y, 3);

			action.SendMessage("ActionStart");
			EngineLoop.Run(0.2f + 0.5f + 0.3f);
			Assert.Equal(3f, apple.transform.position.y, 3);
			Assert.Equal(2.5f, shelf.transform.position.y, 3);
		}

		[Fact]
		public void ASuccessItemIgnoresTheFailSignalAndSendsItsMessageOnlyOnSuccess()
		{
			GameObject door = new GameObject("Door");
			GameObject hider = Scene.Hider("Hider", 0f, door);
			GameObject action = new GameObject("SendAction");
			CbActionItem_SendMessage send = action.AddComponent<CbActionItem_SendMessage>();
			send.obj_Target = hider;
			send.string_Message = "ActionStart";
			send.delayTime = 0.2f;
			EngineLoop.RunFrames(1);

			action.SendMessage("StartFailAction");
			EngineLoop.Run(1f);
			Assert.True(door.activeSelf);

			action.SendMessage("StartSuccessAction");
			EngineLoop.Run(1f);
			Assert.False(door.activeSelf);
		}

		[Fact]
		public void LoadLevelItemWithoutAppMgrLoadsTheSceneAndSavesItsName()
		{
			GameObject action = new GameObject("LoadAction");
			action.AddComponent<CbActionItem_LoadLevelApplyLoadCutScene>().sceneName = "S101_C2";
			EngineLoop.RunFrames(1);

			action.SendMessage("ActionStart");
			EngineLoop.Run(0.5f);
			Assert.Equal("S101_C2", Application.loadedLevelName);
			Assert.Equal("S101_C2", PlayerPrefs.GetString("World.loadedLevelName"));
		}

		[Fact]
		public void SuccessCountInsideTheConditionsPicksTheManagersNextActionItem()
		{
			CbMiniGameMgr mgr = Scene.Tagged("MiniGameMgr", "MiniGameMgr").AddComponent<CbMiniGameMgr>();
			GameObject action = new GameObject("NextIndex");
			CbActionItem_SetNextGameActionItemIndex next = action.AddComponent<CbActionItem_SetNextGameActionItemIndex>();
			next.condition_OverSuccessCount = 2;
			next.condition_UnderSuccessCount = 4;
			next.indexPlayActionItemIndexOnSuccess = 3;
			EngineLoop.RunFrames(1);

			action.SendMessage("SetSuccessCount", 1);
			action.SendMessage("ActionStart");
			EngineLoop.Run(0.2f);
			Assert.Equal(0, mgr.indexPlayActionItem);

			action.SendMessage("SetSuccessCount", 3);
			action.SendMessage("ActionStart");
			EngineLoop.Run(0.2f);
			Assert.Equal(3, mgr.indexPlayActionItem);
		}
	}
}
