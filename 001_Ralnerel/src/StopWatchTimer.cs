using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스탑워치 모양의 타이머이며, tick을 기본으로 가지고 있으며, 원하는 시간에 원하는 동작을 지정할 수 있다.
/// 주) 분 단위로 설정하며 1초단위로 확인되기 때문에 60초단위로만 호출된다.
/// 사용법 : 
/// 1. 시간별 동작 설정
/// stopWatchTimer.AddAlarm(1, () => { Debug.Log("1분됬을때 호출됨"); });
/// stopWatchTimer.AddAlarm(2, () => { Debug.Log("2분됬을때 호출됨"); });
/// stopWatchTimer.AddAlarm(3, () => { Debug.Log("3분됬을때 호출됨"); });
/// stopWatchTimer.AddAlarm(3, () => { Debug.Log("3분됬을때 호출됨2"); });
/// 
/// 2. 동작 제거 지정
/// stopWatchTimer.RemoveAlarm(2, onSpecifiedTime);
/// 
/// 3. timer 시작
/// stopWatchTimer.StartIntervalUpdate();
/// 
/// 4. 시간 보기
/// Debug.Log(stopWatchTimer.GetElapseTimeSec());
/// </summary>

public class StopWatchTimer : MonoBehaviour
{
	private const float INTERVAL_SEC = 1;

	public delegate void OnSpecifiedTime();

	private class Alarm
	{
		private float timeSec;

		public event OnSpecifiedTime onSpecifiedTimeEvent;
		public Alarm(float timeSec)
		{
			this.timeSec = timeSec;
		}

		public void Dispose()
		{
			onSpecifiedTimeEvent = null;
		}

		public void Invoke()
		{
			if(onSpecifiedTimeEvent != null)
			{
				onSpecifiedTimeEvent();
			}
		}
		
		public void AddListner(OnSpecifiedTime onSpecifiedTime)
		{
			onSpecifiedTimeEvent += onSpecifiedTime;
		}
		
		public void RemoveListner(OnSpecifiedTime onSpecifiedTime)
		{
			onSpecifiedTimeEvent -= onSpecifiedTime;
		}
	}
	
	private Dictionary<float, Alarm> alarmTable;
	private float elapseSec;

	#region 외부 제어 매서드
	
	public void ResetAlarm()
	{
		if(alarmTable == null)
		{
			return;
		}

		foreach(KeyValuePair<float, Alarm> pair in alarmTable)
		{
			pair.Value.Dispose();
		}
	}

	public void RemoveAlarm(int min, OnSpecifiedTime onSpecifiedTime)
	{
		if(alarmTable == null)
		{
			return;
		}

		int key = min * 60;
		if(!alarmTable.ContainsKey(key))
		{
			return;
		}

		alarmTable[key].RemoveListner(onSpecifiedTime);
	}
	
	public void AddAlarm(int min, OnSpecifiedTime onSpecifiedTime)
	{
		if(alarmTable == null)
		{
			alarmTable = new Dictionary<float, Alarm>();
		}

		int key = min * 60;
		Alarm alarm = null;

		if(alarmTable.ContainsKey (key))
		{
			alarm = alarmTable[key];
		}else{
			alarm = new Alarm(key);
			alarmTable.Add(key, alarm);
		}
		
		alarm.AddListner(onSpecifiedTime);
	}

	public void StartIntervalUpdate()
	{
		StopIntervalUpdate();
		elapseSec = 0;
		
		StartCoroutine("UpdateTickInterval");
	}
	
	public void StopIntervalUpdate()
	{
		StopCoroutine("UpdateTickInterval");
	}

	public float GetElapseTimeSec()
	{
		return elapseSec;
	}

	IEnumerator UpdateTickInterval()
	{
		while(true){
			yield return new WaitForSeconds(INTERVAL_SEC);
			elapseSec++;
			if(alarmTable != null){
				if(alarmTable.ContainsKey(elapseSec))
				{
					alarmTable[elapseSec].Invoke();
				}
			}
		}
	}
	#endregion
}
