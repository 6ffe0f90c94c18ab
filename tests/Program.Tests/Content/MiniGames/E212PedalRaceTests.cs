using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Bike ride, the pedal race (e212 W2 g2).
	[Collection("engine")]
	public class E212PedalRaceTests : EngineTest
	{
		static void Path(string name, float z)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			iTweenPath path = go.AddComponent<iTweenPath>();
			path.pathName = name;
			path.nodes = new List<Vector3> { new Vector3(0, 0, z), new Vector3(100, 0, z) };
			go.SetActive(true);
		}

		[Fact]
		public void TappingThePedalSpinsItAndSpeedsPritevioAheadOfSwiperForASecond()
		{
			Camera cam = Scene.Cam();
			Path("PritevioPath", 0);
			Path("SwiperPath", 5);
			GameController_e212w2g2 game = new GameObject("Game").AddComponent<GameController_e212w2g2>();
			game.UICamera = cam;
			game.ActionPedal = new GameObject("Pedal");
			game.ActionPritevio = new GameObject("Pritevio");
			game.ActionSwiper = new GameObject("Swiper");
			game.Pos_StartPoint_Pritevio = Scene.Point("PritevioStart", Vector3.zero);
			game.Pos_StartPoint_Swiper = Scene.Point("SwiperStart", new Vector3(0, 0, 5));
			game.UICamPos = Scene.Point("UICamPos", Vector3.zero);
			game.StartSpeed = 0f;
			game.MaxSpeed = 20f;
			game.duriation = 1f;
			game.pritevioSpeedRate = 0.1f;
			game.swiperSpeedRate = 0.1f;
			game.pritevioSpeedAcc = 0.4f;
			game.isSlowPointRate = 1000f;
			EngineLoop.Run(6f);
			float x0 = game.ActionPritevio.transform.position.x, s0 = game.ActionSwiper.transform.position.x;
			EngineLoop.RunFrames(20);
			float plain = game.ActionPritevio.transform.position.x - x0;
			Assert.Equal(plain, game.ActionSwiper.transform.position.x - s0, 1);	// side by side until the child pedals

			Input.Tap(new Vector2(100, 100));
			EngineLoop.RunFrames(1);
			Quaternion pedal = game.ActionPedal.transform.rotation;
			x0 = game.ActionPritevio.transform.position.x;
			EngineLoop.RunFrames(20);
			Assert.True(game.ActionPritevio.transform.position.x - x0 > 4f * plain);
			Assert.True(Quaternion.Angle(pedal, game.ActionPedal.transform.rotation) > 1f);

			EngineLoop.Run(2.2f);
			Assert.Equal(0.1f, game.pritevioSpeedRate, 4);	// the boost is over
			Assert.Equal(0.3f, game.swiperSpeedRate, 4);	// and Swiper starts to chase
		}
	}
}
