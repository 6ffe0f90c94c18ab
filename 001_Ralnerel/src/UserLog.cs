/*
 * Collects usage counters as static members. Most live in PlayerPrefs and survive restarts, while
 * the continuous play count is an in-memory static that starts at zero in each process. Record
 * methods increment or set a key, and the properties read the same keys back.
 */
using UnityEngine;

public struct UserLog
{
	private static int CONTINUOUS_PLAY_COUNT;

	// 에피소드 샵을 방문한 경로 정보
	public static string ROUTE_GOTO_SHOP = "default";

	// 회원 가입, 로그인 경로에 대한 정보
	public static string ROUTE_ACCOUNT_JOIN = "default";
	public static string ROUTE_ACCOUNT_LOGIN = "default";

	/*
	 * 정책)
	 * - 첫번째 최초 실행은 제외한다.
	 * - 2번째 부터 측정시작.
	 * */
	public static void RecordFirstAppExecuteDate()
	{
		// Stores the current time in ticks only when no value exists, so later runs keep the first
		// launch time.
		string firstLogTick = PlayerPrefs.GetString("userlog.first_execute_time", string.Empty);
		
		if(string.IsNullOrEmpty(firstLogTick))
		{
			firstLogTick = System.DateTime.Now.Ticks.ToString();
			PlayerPrefs.SetString("userlog.first_execute_time", firstLogTick);
		}
	}

	/*
	 * 정책)
	 * 앱 실행 건수 수집
	 * */
	public static void RecordExecuteCount()
	{
		int curCount = PlayerPrefs.GetInt("userlog.execute_count", 0);
		curCount ++;
		PlayerPrefs.SetInt("userlog.execute_count", curCount);
	}

	/*
	 * 정책)
	 * - 프로필 등록시 이벤트 기록.
	 * - 프로필 등록 및 수정시 로그 초기화.
	 * */
	public static void RecordProfileCreate()
	{
		int episodeDownloadCnt = PlayerPrefs.GetInt("userlog.profile_create", 0);
		episodeDownloadCnt++;
		PlayerPrefs.SetInt("userlog.profile_create", episodeDownloadCnt);
	}

	public static void RecordProfileModify()
	{
		int episodeDownloadCnt = PlayerPrefs.GetInt("userlog.profile_modify", 0);
		episodeDownloadCnt++;
		PlayerPrefs.SetInt("userlog.profile_modify", episodeDownloadCnt);
	}
	
	/*
	 * 정책)
	 * - 에피소드 다운로드.
	 * */
	public static void RecordEpisodeDownloadCount()
	{
		int episodeDownloadCnt = PlayerPrefs.GetInt("userlog.episode_download", 0);
		episodeDownloadCnt ++;
		PlayerPrefs.SetInt("userlog.episode_download", episodeDownloadCnt);
	}


	/*
	 * 정책)
	 * - 에피소드 재생.
	 * - 연속 무비 재생 횟수 측정.
	 * */
	public static void RecordEpisodePlayCount()
	{
		int episodePlayCnt = PlayerPrefs.GetInt("userlog.episode_play", 0);
		episodePlayCnt ++;
		PlayerPrefs.SetInt("userlog.episode_play", episodePlayCnt);

		// Not persisted, so this counts plays since the app started.
		CONTINUOUS_PLAY_COUNT ++;
	}
	

	/**************
	 * 정보 획득
	 * */
	
	public static int episodeDownloadCount
	{
		get
		{
			// Getters without a default read 0 for a key that was never written.
			return PlayerPrefs.GetInt("userlog.episode_download");
		}
	}
	
	public static int episodePlayCount
	{
		get
		{
			return PlayerPrefs.GetInt("userlog.episode_play");
		}
	}

	public static int profileCreateEventCount
	{
		get
		{
			return PlayerPrefs.GetInt("userlog.profile_create");
		}
	}
	
	public static int profileModifyEventCount
	{
		get
		{
			return PlayerPrefs.GetInt("userlog.profile_modify");
		}
	}
	
	
	public static int continuousPlayCount
	{
		get
		{
			return CONTINUOUS_PLAY_COUNT;
		}
	}
	
	public static int elapseDayFromFirstAppExecute
	{
		get
		{
			string firstLogTick = PlayerPrefs.GetString("userlog.first_execute_time", string.Empty);
			if(!string.IsNullOrEmpty(firstLogTick))
			{
				// Whole days between the stored first launch and now, e.g. a launch 10.7 days ago
				// gives 10; 0 when nothing was recorded.
				System.DateTime dt = new System.DateTime(long.Parse(firstLogTick));
				int day = System.DateTime.Now.Subtract(dt).Days;
				return day;
			}

			return 0;
			
		}
	}
	
	public static int appExecuteCount
	{
		get
		{
			// Defaults to 1 here, while RecordExecuteCount starts from 0, so an app with no
			// recorded launches reads as one execution.
			return PlayerPrefs.GetInt("userlog.execute_count", 1);
		}
	}
}
