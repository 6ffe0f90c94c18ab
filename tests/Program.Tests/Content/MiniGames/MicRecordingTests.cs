using UnityEngine;
using Xunit;

namespace Program.Tests.Content.MiniGames
{
	// Voice recording step (mic cutscene).
	[Collection("engine")]
	public class MicRecordingTests : EngineTest
	{
		static CutsceneMgr Cutscene(string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			go.AddComponent<CutsceneMgr>().endTime = 100f;
			return go.GetComponent<CutsceneMgr>();
		}

		[Fact]
		public void WhenTheChildStaysSilentPastTheTimeLimitTheRecordingIsForceStoppedAndTheAlertShows()
		{
			GameObject panel = new GameObject("Panel_Mic");
			Mic_WithData signal = panel.AddComponent<Mic_WithData>();
			signal.signal = new GameObject[] { new GameObject("Signal0"), new GameObject("Signal1") };
			panel.AddComponent<MicComponent>();
			RecordComponent record = new GameObject("Record").AddComponent<RecordComponent>();
			RecordForceStopComponent stop = new GameObject("ForceStop").AddComponent<RecordForceStopComponent>();
			stop.CutScene_WaitSound = Cutscene("WaitSound", true);
			stop.CutScene_ForceStopAlert = Cutscene("ForceStopAlert", false);
			stop.waitTime = 2f;
			EngineLoop.Run(0.1f);
			bool first = signal.signal[0].activeSelf;
			Assert.NotEqual(first, signal.signal[1].activeSelf);
			EngineLoop.Run(0.5f);
			Assert.NotEqual(first, signal.signal[0].activeSelf);	// the signal blinks

			stop.SendMessage("StartTimer");
			EngineLoop.Run(1.5f);
			stop.SendMessage("PauseTimer");
			EngineLoop.Run(3f);
			Assert.False(stop.isForceStop());
			Assert.True(panel.activeSelf);

			stop.SendMessage("ResumeTimer");
			EngineLoop.Run(0.6f);
			Assert.True(stop.isForceStop());
			Assert.False(panel.activeSelf);
			Assert.False(stop.CutScene_WaitSound.gameObject.activeSelf);
			Assert.True(stop.CutScene_ForceStopAlert.gameObject.activeSelf);
			float recorded = record.recordTime;
			EngineLoop.Run(0.5f);
			Assert.Equal(recorded, record.recordTime);
		}
	}
}
