using UnityEngine;
using Xunit;

namespace Program.Tests.Content.EpisodeMechanics
{
	// Collection stamps, the older episode map, the in-episode pause menu.
	[Collection("engine")]
	public class EpisodeShellTests : ContentTest
	{
		[Fact]
		public void TappingTheHiddenBoxOfAClearedChapterCollectsItAndTheBoxGoes()
		{
			World.loadedLevelName = "S101_chapter1";
			Mgr_Episode episode = AppMgr();
			episode.bClearChapter = true;
			Camera cam = Scene.OrthoCam();
			GameObject box = Box(2);
			EngineLoop.RunFrames(1);
			Assert.True(box.activeSelf);

			Scene.Tap(cam, box);
			Assert.True(episode.checkSuccessCollections[2]);
			Assert.False(episode.checkSuccessCollections[1]);
			Assert.True(box.activeSelf);

			EngineLoop.Run(1.1f);
			Assert.False(box.activeSelf);
			Assert.NotNull(GameObject.Find("Stamp(Clone)"));
		}

		static GameObject Box(int index)
		{
			GameObject box = Scene.Box("CollectionBox" + index, index, 0f);
			CollectionBox collection = box.AddComponent<CollectionBox>();
			collection.index_Collection = index;
			collection.effect_Stamp = Scene.Obj("Stamp").transform;
			collection.sound_Box = Scene.Sound();
			return box;
		}

		static Mgr_Episode AppMgr()
		{
			GameObject appMgr = new GameObject("AppMgr");
			appMgr.tag = "AppMgr";
			Mgr_Episode episode = appMgr.AddComponent<Mgr_Episode>();
			episode.bCollectionMode = true;
			return episode;
		}

		[Fact]
		public void ABoxCollectedBeforeTheAppWasPausedStaysHiddenInTheNextSessionAndTheOthersShow()
		{
			World.loadedLevelName = "S101_chapter1";
			Mgr_Episode episode = AppMgr();
			episode.bClearChapter = true;
			Camera cam = Scene.OrthoCam();
			GameObject box = Box(2);
			EngineLoop.RunFrames(1);
			Scene.Tap(cam, box);
			EngineLoop.Broadcast("OnApplicationPause", true);
			Object.Destroy(episode.gameObject);
			Object.Destroy(box);
			EngineLoop.RunFrames(1);

			AppMgr();
			GameObject again = Box(2), other = Box(1);
			EngineLoop.RunFrames(1);
			Assert.False(again.activeSelf);
			Assert.True(other.activeSelf);
		}

		static ObjEpisodeIcon EpisodeIcon(int i)
		{
			ObjEpisodeIcon icon = new GameObject("Episode" + i).AddComponent<ObjEpisodeIcon>();
			icon.textureThumbnail01 = new GameObject("Thumb").AddComponent<UITexture>();
			icon.textureThumbnail02 = new GameObject("Thumb").AddComponent<UITexture>();
			icon.labelTitle = new GameObject("Title").AddComponent<UILabel>();
			icon.objActiveIcon = Scene.Obj("Active");
			icon.objActivePopuoIcon = Scene.Obj("Popup");
			icon.objLockIcon = Scene.Obj("Lock");
			return icon;
		}

		static ObjEvaluationIcon EvaluationIcon(int i)
		{
			ObjEvaluationIcon icon = new GameObject("Evaluation" + i).AddComponent<ObjEvaluationIcon>();
			icon.objActiveIcon = Scene.Obj("Active");
			icon.objActivePopuoIcon = Scene.Obj("Popup");
			icon.objLockIcon = Scene.Obj("Lock");
			icon.starPointObjs = new GameObject[0];
			return icon;
		}

		[Fact]
		public void PlayingTheLastOpenEpisodeOpensThePathToTheNextAndRemembersIt()
		{
			World.index_Category = 1;
			new GameObject("PlatformUIController(Platform)").AddComponent<PlatformAudio>();
			GameObject go = Scene.Obj("EpisodeMap", false);
			Controller_EpisodeMap map = go.AddComponent<Controller_EpisodeMap>();
			map.indexCategory = 1;
			map.mainUI = Scene.Obj("MainUI", false);
			map.EpiodeIcons = new ObjEpisodeIcon[] { EpisodeIcon(0), EpisodeIcon(1) };
			map.evaluationIcons = new ObjEvaluationIcon[] { EvaluationIcon(0), EvaluationIcon(1) };
			map.textureEpisodeThumbnails = new Texture[2];
			map.strEpisodeTitles = new string[] { "Snow", "Sea" };
			map.objOpenPaths = Scene.Objs("Path", 3, true);
			go.SetActive(true);
			EngineLoop.RunFrames(1);
			Assert.True(map.EpiodeIcons[1].objLockIcon.activeSelf);
			Assert.False(map.objOpenPaths[1].activeSelf);
			Assert.True(map.EpiodeIcons[0].objActivePopuoIcon.activeSelf);

			UIButton play = map.EpiodeIcons[0].objActivePopuoIcon.AddComponent<UIButton>();
			play.onClick.Add(new EventDelegate(map.EpiodeIcons[0], "ClickActivePopupIcon"));
			UICamera.Notify(play.gameObject, "OnClick", null);
			Assert.False(map.EpiodeIcons[1].objLockIcon.activeSelf);
			Assert.True(map.objOpenPaths[1].activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("MaxEpisode_Category1"));
		}

		[Fact]
		public void PauseStopsTimeAndSoundAndChapterTwoResumesThemAndLoadsThatChapter()
		{
			World.loadedLevelName = "S101_chapter1";
			GameObject go = Scene.Obj("EscMenu", false);
			EscMenu menu = go.AddComponent<EscMenu>();
			menu.slider_TimeScale = new GameObject("Slider").AddComponent<UISlider>();
			menu.text_TimeScale = new GameObject("Label").AddComponent<UILabel>();
			go.SetActive(true);
			AudioSource song = Scene.Song(60f);
			song.Play();
			EngineLoop.RunFrames(1);
			Assert.True(song.isPlaying);

			menu.DoPauseTrue();
			Assert.Equal(0f, Time.timeScale);
			Assert.False(song.isPlaying);

			menu.MainMenuClickChap02();
			Assert.Equal(1f, Time.timeScale);
			Assert.True(song.isPlaying);
			EngineLoop.RunFrames(1);
			Assert.Equal("S101_chapter2", Application.loadedLevelName);
			Assert.Equal("S101_chapter2", PlayerPrefs.GetString("World.loadedLevelName"));
		}
	}
}
