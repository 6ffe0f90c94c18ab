using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Clean the room, classify items, step counting, catch falling acorns, cookies, grow a tree.
	[Collection("engine")]
	public class SceneGameTests : ContentTest
	{
		static GameObject TriggerBox(string name, float x, float y, bool body)
		{
			GameObject go = Scene.Box(name, x, y);
			go.GetComponent<BoxCollider>().isTrigger = true;
			if (body)
				go.AddComponent<Rigidbody>().isKinematic = true;
			return go;
		}

		static GameObject Broom(Camera cam)
		{
			GameObject broom = TriggerBox("Broom", -3f, 0f, true);
			Drag_item_S202_C1 drag = broom.AddComponent<Drag_item_S202_C1>();
			drag.cam = cam;
			drag.eff_guide = Scene.Obj("Guide");
			drag.se_drag = drag.se_press = drag.se_release = Scene.Sound();
			return broom;
		}

		[Fact]
		public void RubbingTheBroomOverTheDirtFadesItAndTheLastSpotEndsTheGame()
		{
			Camera cam = Scene.OrthoCam();
			GameObject broom = Broom(cam);
			GameObject doneMarker, endMarker;
			Controller_clean_room_game game = new GameObject("CleanGame").AddComponent<Controller_clean_room_game>();
			game.startActionItem = Scene.Obj("Start");
			game.successActionItem = new GameObject[] { Scene.Action("Clean0", out doneMarker) };
			game.endActionItem = Scene.Action("End", out endMarker);
			game.dragItem = broom;
			GameObject spot = TriggerBox("DirtySpot", 2f, 0f, false);
			Check_item_clean_game_S202_C1 dirt = spot.AddComponent<Check_item_clean_game_S202_C1>();
			dirt.dust = new GameObject[] { new GameObject("Dust") };
			dirt.dust[0].AddComponent<MeshRenderer>();
			dirt.cleanCount = 2;
			dirt.dragObj = broom;
			dirt.effect = Scene.Obj("Sparkle", false);
			dirt.gameController = game;
			EngineLoop.RunFrames(1);

			Scene.DragSlowly(cam, broom, spot);
			Assert.True(Vector3.Distance(spot.transform.position, broom.transform.position) < 0.01f);
			Assert.Equal(0.5f, dirt.dust[0].renderer.material.color.a, 3);
			Assert.True(doneMarker.activeSelf);

			Scene.Tap(cam, spot);
			EngineLoop.RunFrames(1);
			Assert.Equal(0f, dirt.dust[0].renderer.material.color.a, 3);
			Assert.False(doneMarker.activeSelf);
			Assert.False(endMarker.activeSelf);
			Assert.False(broom.activeSelf);
		}

		[Fact]
		public void DraggingBesideTheBroomLeavesItWhereItIs()
		{
			Camera cam = Scene.OrthoCam();
			GameObject broom = Broom(cam);
			EngineLoop.RunFrames(1);

			Scene.DragSlowly(cam, Scene.At(2f, 1f), Scene.At(3f, 2f));
			Assert.Equal(new Vector3(-3f, 0f, 0f), broom.transform.position);
		}

		// The left and right arrows move the target one step of five, a unit apart.
		static void ArrowsMove(GameObject target, Camera cam)
		{
			s203C1_controller_move_charactor mover = new GameObject("Mover").AddComponent<s203C1_controller_move_charactor>();
			mover.move_target = target;
			mover.stepSize = 5;
			mover.moveXInterval = 1f;
			s203C1_check_item buttons = new GameObject("Buttons").AddComponent<s203C1_check_item>();
			buttons.cam = cam;
			buttons.name_LeftButton = "LeftArrow";
			buttons.name_RightButton = "RightArrow";
			buttons.controller = mover.gameObject;
			buttons.buttonSound = Scene.Sound();
		}

		static void ItemChecker(GameObject go, Controller_classify_game game, Camera cam)
		{
			Check_item_S202_C1 item = go.AddComponent<Check_item_S202_C1>();
			item.minigameMgr = game;
			item.checkItem = go;
			item.cam = cam;
			item.arrow = Scene.Obj("Particle");
			item.particleParent = Scene.Obj("Particles");
			item.particlePoint = Scene.Obj("Point");
			item.touchSound = Scene.Sound();
		}

		static void BoxChecker(GameObject go, Controller_classify_game game, int index, Camera cam)
		{
			Check_success_box_S202_C1 box = go.AddComponent<Check_success_box_S202_C1>();
			box.minigameMgr = game;
			box.index = index;
			box.checkItem = go;
			box.cam = cam;
		}

		[Fact]
		public void AfterTheTutorialAToyPutInTheBasketFailsAndInTheToyBoxSucceedsAndEndsTheGame()
		{
			Camera cam = Scene.OrthoCam();
			GameObject[] toys = { Scene.Box("Car", -3f, 2f), Scene.Box("Doll", -3f, 2f) };
			toys[0].SetActive(false);
			toys[1].SetActive(false);
			GameObject basket = Scene.Box("Basket", 0f, -2f), toyBox = Scene.Box("ToyBox", 3f, -2f);
			GameObject[] tutorial = new GameObject[2];
			GameObject toyMarker, basketFailMarker, toyFailMarker, endMarker;
			GameObject go = Scene.Obj("ClassifyGame", false);
			Controller_classify_game game = go.AddComponent<Controller_classify_game>();
			game.tutorialActionItem = new GameObject[] { Scene.Action("Tutorial0", out tutorial[0]), Scene.Action("Tutorial1", out tutorial[1]) };
			game.successActionItem = new GameObject[] { Scene.Action("Toy0", out toyMarker) };
			game.failActionItem = new GameObject[] { Scene.Action("FailBasket", out basketFailMarker), Scene.Action("FailToyBox", out toyFailMarker) };
			game.startActionItem = Scene.Obj("Start");
			game.endActionItem = Scene.Action("End", out endMarker);
			game.touchWait = Scene.Obj("TouchWait", false);
			game.item = toys;
			game.box_item = Scene.Objs("InBox", 2);
			go.SetActive(true);
			GameObject toy = toys[0].activeSelf ? toys[0] : toys[1];
			Assert.NotEqual(toys[0].activeSelf, toys[1].activeSelf);
			ItemChecker(toy, game, cam);
			BoxChecker(basket, game, 0, cam);
			BoxChecker(toyBox, game, 1, cam);
			go.SendMessage("GameStart");
			EngineLoop.RunFrames(1);

			Scene.Tap(cam, toy);
			Scene.Tap(cam, toyBox);
			EngineLoop.RunFrames(1);
			Assert.False(tutorial[0].activeSelf);
			Assert.False(tutorial[1].activeSelf);

			Scene.Tap(cam, toy);
			Assert.True(game.touchWait.activeSelf);
			Scene.Tap(cam, basket);
			EngineLoop.RunFrames(1);
			Assert.False(basketFailMarker.activeSelf);
			Assert.True(toyMarker.activeSelf);

			Scene.Tap(cam, toyBox);
			EngineLoop.RunFrames(1);
			Assert.False(toyMarker.activeSelf);
			Assert.False(endMarker.activeSelf);
			Assert.True(toyFailMarker.activeSelf);
			Assert.False(game.touchWait.activeSelf);
		}

		[Fact]
		public void CountedTouchesAdvanceTheStepsOnlyWhileCountingAndTheLastStepEndsTheGame()
		{
			GameObject startMarker, endMarker;
			GameObject[] stepMarkers = new GameObject[2];
			GameObject go = Scene.Obj("StepGame", false);
			Controller_step_touch_game game = go.AddComponent<Controller_step_touch_game>();
			game.count_checkItem_steps = new int[] { 2, 1 };
			game.successActionItem = new GameObject[] { Scene.Action("Step0", out stepMarkers[0]), Scene.Action("Step1", out stepMarkers[1]) };
			game.startActionItem = Scene.Action("Start", out startMarker);
			game.startDelayTime = 0.5f;
			game.endActionItem = Scene.Action("End", out endMarker);
			go.SetActive(true);
			EngineLoop.Run(0.6f);
			Assert.False(startMarker.activeSelf);

			go.SendMessage("AddCount");
			go.SendMessage("AddCount");
			EngineLoop.RunFrames(1);
			Assert.True(stepMarkers[0].activeSelf);

			go.SendMessage("CountStart");
			go.SendMessage("AddCount");
			EngineLoop.RunFrames(1);
			Assert.True(stepMarkers[0].activeSelf);
			go.SendMessage("AddCount");
			EngineLoop.RunFrames(1);
			Assert.False(stepMarkers[0].activeSelf);
			Assert.Equal(1, game.step);
			Assert.True(endMarker.activeSelf);

			go.SendMessage("AddCount");
			EngineLoop.RunFrames(1);
			Assert.False(stepMarkers[1].activeSelf);
			Assert.False(endMarker.activeSelf);
		}

		[Fact]
		public void MovingPritevioUnderTheFallingAcornCatchesItAndTheLastCatchEndsTheGame()
		{
			Camera cam = Scene.OrthoCam();
			GameObject left = Scene.Box("LeftArrow", -4f, -4f), right = Scene.Box("RightArrow", 4f, -4f);
			GameObject pritevio = Scene.Box("PRITEVIO", 0f, -2f);
			Scene.Box("Floor", 0f, -6f).transform.localScale = new Vector3(20f, 1f, 1f);
			GameObject catchMarker, endMarker;
			GameObject go = Scene.Obj("FallGame", false);
			s203C1_controller_fell_down_object game = go.AddComponent<s203C1_controller_fell_down_object>();
			s203C1_fell_down_object[] acorns = new s203C1_fell_down_object[5];
			game.acorns = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				acorns[i] = TriggerBox("Acorn" + i, i - 2f, 3f, true).AddComponent<s203C1_fell_down_object>();
				acorns[i].felldownInterval = 8f;
				acorns[i].index = i;
				acorns[i].controller = game;
				acorns[i].eff_fail = acorns[i].eff_success = Scene.Obj("Effect", false);
				game.acorns[i] = acorns[i].gameObject;
			}
			game.interactionItem = new GameObject[0];
			game.interactionItemCount = 0;
			game.successActionItem = new GameObject[] { Scene.Action("Catch0", out catchMarker) };
			game.interactionActionItem = game.startActionItem = Scene.Obj("Start");
			game.endActionItem = Scene.Action("End", out endMarker);
			game.successTotalCount = 1;
			ArrowsMove(pritevio, cam);
			go.SetActive(true);
			EngineLoop.RunFrames(1);

			go.SendMessage("ActionStart");
			s203C1_fell_down_object falling = System.Array.Find(acorns, a => a.bAnimationStart);
			for (int x = 0; x != (int)falling.transform.position.x; x += falling.transform.position.x > 0f ? 1 : -1)
				Scene.Tap(cam, falling.transform.position.x > 0f ? right : left);
			Assert.Equal(falling.transform.position.x, pritevio.transform.position.x);

			EngineLoop.Run(0.8f);
			Assert.False(catchMarker.activeSelf);
			Assert.Equal(3f, falling.transform.position.y);
			EngineLoop.Run(1f);
			Assert.False(endMarker.activeSelf);
		}

		[Fact]
		public void AfterPritevioReachesTheLeftEndTheRightArrowMovesHimBackAtOnce()
		{
			Camera cam = Scene.OrthoCam();
			GameObject left = Scene.Box("LeftArrow", -4f, -4f), right = Scene.Box("RightArrow", 4f, -4f);
			GameObject pritevio = Scene.Obj("PRITEVIO");
			ArrowsMove(pritevio, cam);
			EngineLoop.RunFrames(1);

			for (int i = 0; i < 3; i++)
				Scene.Tap(cam, left);
			Assert.Equal(-2f, pritevio.transform.position.x);
			Scene.Tap(cam, right);
			Assert.Equal(-1f, pritevio.transform.position.x);
		}

		[Fact]
		public void AWrongCookieDroppedOnTheBoxGoesBackAndTheRightOneStaysAndEndsTheGame()
		{
			Camera cam = Scene.OrthoCam();
			GameObject box = TriggerBox("CookieBox", 3f, 0f, false);
			box.tag = "CollisionBox";
			GameObject doneMarker, failMarker, endMarker;
			s203C2_controller_drag_cookie_game game = new GameObject("CookieGame").AddComponent<s203C2_controller_drag_cookie_game>();
			game.successActionItem = new GameObject[] { Scene.Action("Cookie0", out doneMarker) };
			game.failActionItem = Scene.Action("Fail", out failMarker);
			game.startActionItem = Scene.Obj("Start");
			game.endActionItem = new GameObject[] { Scene.Action("End", out endMarker) };
			s203C2_drag_cookie[] cookies = new s203C2_drag_cookie[2];
			for (int i = 0; i < 2; i++)
			{
				cookies[i] = TriggerBox("Cookie" + i, -3f, 2f - 3f * i, true).AddComponent<s203C2_drag_cookie>();
				cookies[i].cam = cam;
				cookies[i].pressActionItem = cookies[i].releaseActionItem = Scene.Obj("PressRelease");
				cookies[i].triggerEnterEff = Scene.Obj("Glow", false);
				cookies[i].se_press = cookies[i].se_release = Scene.Sound();
				cookies[i].controller = game.gameObject;
			}
			cookies[1].bFailItem = true;
			EngineLoop.RunFrames(1);

			Scene.DragSlowly(cam, cookies[1].gameObject, box);
			Assert.False(failMarker.activeSelf);
			Assert.Equal(new Vector3(-3f, -1f, 0f), cookies[1].transform.position);
			Assert.True(doneMarker.activeSelf);

			Scene.DragSlowly(cam, cookies[0].gameObject, box);
			Assert.False(doneMarker.activeSelf);
			Assert.False(endMarker.activeSelf);
			Assert.Equal(new Vector3(3f, 0f, 0f), cookies[0].transform.position);
			Assert.False(cookies[0].collider.enabled);
		}

		[Fact]
		public void TheGuideSunlightWaitsForItsTapWhichGrowsTheTreeAndEndsTheGame()
		{
			Camera cam = Scene.OrthoCam();
			GameObject growMarker, endMarker;
			s203C3_controller_grow_tree game = new GameObject("TreeGame").AddComponent<s203C3_controller_grow_tree>();
			GameObject sun = Scene.Box("Sun0", 1f, 1f);
			s203C3_creator_sunlight light = sun.AddComponent<s203C3_creator_sunlight>();
			light.controller = game;
			light.obj_Light = Scene.Obj("Shine");
			game.prefab_lights = new GameObject[] { sun };
			game.guideFellDownIndex = new int[] { 0 };
			game.successStepCount = new int[] { 1 };
			game.successActionItem = new GameObject[] { Scene.Action("Grow0", out growMarker) };
			game.startActionItem = Scene.Obj("Start");
			game.endActionItem = Scene.Action("End", out endMarker);
			game.itemScriptName = "s203C3_creator_sunlight";
			EngineLoop.RunFrames(1);
			Assert.False(light.obj_Light.activeSelf);

			game.SendMessage("ActionStart");
			EngineLoop.Run(4f);
			Assert.True(light.obj_Light.activeSelf);

			Scene.Tap(cam, sun);
			EngineLoop.RunFrames(1);
			Assert.False(light.obj_Light.activeSelf);
			Assert.False(growMarker.activeSelf);
			EngineLoop.Run(1.1f);
			Assert.False(endMarker.activeSelf);
		}

		[Fact]
		public void AfterTheFirstGuideSunlightIsTappedTheSecondGuideSunlightShines()
		{
			Camera cam = Scene.OrthoCam();
			GameObject growMarker;
			s203C3_controller_grow_tree game = new GameObject("TreeGame").AddComponent<s203C3_controller_grow_tree>();
			s203C3_creator_sunlight[] lights = new s203C3_creator_sunlight[2];
			game.prefab_lights = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				game.prefab_lights[i] = Scene.Box("Sun" + i, 3f * i, 1f);
				lights[i] = game.prefab_lights[i].AddComponent<s203C3_creator_sunlight>();
				lights[i].controller = game;
				lights[i].obj_Light = Scene.Obj("Shine" + i);
			}
			game.guideCount = 2;
			game.guideFellDownIndex = new int[] { 0, 1 };
			game.successStepCount = new int[] { 2 };
			game.successActionItem = new GameObject[] { Scene.Action("Grow0", out growMarker) };
			game.startActionItem = game.endActionItem = Scene.Obj("StartEnd");
			game.itemScriptName = "s203C3_creator_sunlight";
			EngineLoop.RunFrames(1);

			game.SendMessage("ActionStart");
			EngineLoop.Run(1.5f);
			Scene.Tap(cam, lights[0].gameObject);
			EngineLoop.Run(1.5f);
			Assert.True(lights[1].obj_Light.activeSelf);
		}
	}
}
