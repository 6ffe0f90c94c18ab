/// <summary>
/// Keeps one player's board-track progress for an episode in PlayerPrefs, under keys prefixed with
/// TrackCon_EnglishLv03.episodeName. The constructor loads the space checks, dice values and
/// counters, then SetupDiceData resets the daily counters if the last stored roll was on an earlier
/// day, and builds a new batch of five dice when the roll count is a multiple of five.
/// GenerateDiceNums chooses each die so the move lands on a chapter or non-chapter space, following
/// gameOrders. Static EndGame works only on the stored keys: it advances trackIndex by the current
/// die, marks that space and saves the roll time that SetupDiceData later compares.
/// </summary>
public class TrackPlayerInfo_EnglishLv03 {
	public const int defaultPlayDiceNum =  5;		//플레이어가 초기에 굴릴 수 있는 주사위의 갯수
	private const int diceMinNum         =  1;		//주사위 최소값
	private const int diceMaxNum         =  6;		//주사위 최대값
	/// <summary>
	/// One entry per die in a batch, and its order decides which dice must land on a chapter; it is
	/// shuffled in place once chapterPlayCnt reaches 8.
	/// </summary>
	private string[] gameOrders          = {"chapter", "game", "chapter", "game", "chapter"};		//게임순서(5개게임, chapter갯수 3개 + game갯수 2개)
	private System.DateTime lastDicePlayDateTime;	//마지막 주사위 굴린 시간
	private string[] gamesOnTrack;			//트랙에 놓여진 게임리스트 배열. TrackCon에서 받아옴.
	private int[] trackGameCheckArray;		//트랙에 플레이어들이 딱 올라왔는지 체크배열
	private int[] diceNums;					//5개의 주사위 눈
	private int trackLength;				//트랙길이
	private int chapterPlayCnt;				//챕터플레이 갯수
	private int trackIndex;					//트랙 인덱스
	private int playDiceCnt;				//주사위 굴린 간수
	public int[] TrackGameCheckArray{
		get{
			return trackGameCheckArray;
		}
	}
	public int TrackIndex{
		get{
			return trackIndex;
		}
	}
	public int PlayDiceCnt{
		get{
			return playDiceCnt;
		}
	}

	/// <summary>
	/// The constructor overwrites this from PlayerPrefs, where a missing key reads as 0, and
	/// SetupDiceData sets it back to 10000 on a new day.
	/// </summary>
	int bonusPlayDiceNum = 10000;
	public int BonusPlayDiceNum{
		get{
			return bonusPlayDiceNum;
		}
	}

	public TrackPlayerInfo_EnglishLv03(string[] p_gamesOnTrack, int p_trackLength){
		trackLength = p_trackLength;
		
		// Stored so the static EndGame can read the length without an instance; EndGame returns
		// early while it is 0.
		UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_trackLength", trackLength);
		
		trackGameCheckArray = new int[trackLength];
		for(int i = 0; i < trackGameCheckArray.Length; ++i){
			// Missing keys read as 0, so a new episode starts with no spaces marked.
			trackGameCheckArray[i] = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_trackGameCheckArray["+i+"]");
		}
		
		gamesOnTrack = p_gamesOnTrack;

		diceNums = new int[defaultPlayDiceNum];
		for(int i = 0; i < diceNums.Length; ++i){
			diceNums[i] = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_diceNums["+i+"]");
		}
		
		chapterPlayCnt = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_chapterPlayCnt");
		trackIndex = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_trackIndex");
		playDiceCnt = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_playDiceCnt");

		bonusPlayDiceNum =  UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_bonusPlayDiceNum");

		// Must run last, since it uses trackIndex, chapterPlayCnt and gamesOnTrack loaded above
		// and may replace diceNums and playDiceCnt.
		SetupDiceData();
	}
	
	public static void EndGame(bool isSuccess = true){
		if(UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_trackLength") == 0){
			UnityEngine.Debug.LogError("TrackLength is zero");
			return;
		}

		string curLevelName = UnityEngine.Application.loadedLevelName;

		// A chapter scene counts as played whether or not it succeeded; a game scene raises the
		// bonus counter only on success.
		if(curLevelName.Contains("_chapter")){
			int curChapterPlayCnt = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_chapterPlayCnt");
			++curChapterPlayCnt;
			UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_chapterPlayCnt", curChapterPlayCnt);
		} else if(curLevelName.Contains("_game") && isSuccess){
			int curBonusPlayDiceNum =  UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_bonusPlayDiceNum");
			++curBonusPlayDiceNum;
			UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_bonusPlayDiceNum", curBonusPlayDiceNum);
		}
		int curPlayDiceCnt = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_playDiceCnt");
		int curTrackIndex = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_trackIndex");
		int curTrackLength = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_trackLength");
		// Uses the die at playDiceCnt mod 5, the same slot GetDiceNum reads; for example a count
		// of 7 uses diceNums[2].
		int curPlayerDiceValue = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_diceNums[" + (curPlayDiceCnt % defaultPlayDiceNum) + "]");
			
		// Wraps around the track: index 18 with a die of 4 on a length-20 track gives 2.
		curTrackIndex = (curTrackIndex + curPlayerDiceValue) % curTrackLength;

		UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_trackGameCheckArray[" + curTrackIndex + "]", 1);
		UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_trackIndex", curTrackIndex);
		++curPlayDiceCnt;
		UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_playDiceCnt", curPlayDiceCnt);
		// Saved with the current culture's ToString format, which SetupDiceData reads back with
		// DateTime.Parse.
		UnityEngine.PlayerPrefs.SetString(TrackCon_EnglishLv03.episodeName + "_lastDicePlayDateTime", System.DateTime.Now.ToString());
	}
	
	public int GetDiceNum(){
		return diceNums[playDiceCnt % defaultPlayDiceNum];
	}
	
	private void SetupDiceData(){
		string lastDicePlayDateTimeStr = UnityEngine.PlayerPrefs.GetString(TrackCon_EnglishLv03.episodeName + "_lastDicePlayDateTime");
		if(lastDicePlayDateTimeStr == string.Empty){
			lastDicePlayDateTime = new System.DateTime(0);
		} else {
			lastDicePlayDateTime = System.DateTime.Parse(lastDicePlayDateTimeStr);
		}

		System.DateTime curTime = System.DateTime.Now;
		// Only the calendar date is compared, so a roll on any earlier day triggers the reset;
		// with no stored time the tick-0 date is used, which is earlier than today.
		System.DateTime lastDicePlayDateTimeWithoutTime = new System.DateTime(lastDicePlayDateTime.Year, lastDicePlayDateTime.Month, lastDicePlayDateTime.Day);
		System.DateTime curTimeWithoutTime = new System.DateTime(curTime.Year, curTime.Month, curTime.Day);
		if(lastDicePlayDateTimeWithoutTime < curTimeWithoutTime){
			playDiceCnt = 0;
			UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_playDiceCnt", playDiceCnt);
			
			bonusPlayDiceNum = 10000;
			UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_bonusPlayDiceNum", bonusPlayDiceNum);
		} else {
			playDiceCnt = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_playDiceCnt");
		}
		
		// A count of 0, 5, 10 and so on starts a fresh batch of five; otherwise the stored batch
		// is reloaded while the count is below 5 plus the bonus.
		if(playDiceCnt % defaultPlayDiceNum == 0){
			diceNums = GenerateDiceNums();
		} else if(playDiceCnt < defaultPlayDiceNum + bonusPlayDiceNum) {
			for(int i = 0; i < diceNums.Length; ++i){
				diceNums[i] = UnityEngine.PlayerPrefs.GetInt(TrackCon_EnglishLv03.episodeName + "_diceNums["+i+"]");
			}
		}
	}
	
	private int[] GenerateDiceNums(){
		int[] tempDiceNums = new int[defaultPlayDiceNum];
		int tempChapterPlayCnt = 0;
		int tempTrackIndex = trackIndex;
		
		// From 8 chapters played on, the order of chapter and game dice is randomized; before that
		// the fixed order starting with a chapter is used.
		if(chapterPlayCnt >= 8){
			TrackCon_EnglishLv03.ShuffleArray(gameOrders);
		}

		for(int i = 0; i < gameOrders.Length; ++i){
			// Past 8 chapters any chapter space within reach qualifies; before that only the next
			// numbered chapter does.
			if(chapterPlayCnt + tempChapterPlayCnt >= 8) {
				if(gameOrders[i] == "chapter"){
					System.Collections.Generic.List<int> chaptersOnTrack = new System.Collections.Generic.List<int>();
					// Scans the six spaces a die can reach; j - tempTrackIndex is the die face
					// from 1 to 6, so from index 3 a chapter at index 5 gives a value of 2.
					for(int j = tempTrackIndex + 1; j <= tempTrackIndex + diceMaxNum; ++j){
						if(gamesOnTrack[j % trackLength].Contains("episode_" + TrackCon_EnglishLv03.episodeName + "_chapter")){
							chaptersOnTrack.Add(j - tempTrackIndex);
						}
					}
					tempDiceNums[i] = chaptersOnTrack[UnityEngine.Random.Range(0, chaptersOnTrack.Count)];
					// tempTrackIndex simulates the player's position, so each later die is chosen
					// from where the previous one lands.
					tempTrackIndex = (tempDiceNums[i] + tempTrackIndex) % trackLength;
										
					UnityEngine.Debug.Log(tempTrackIndex);
					UnityEngine.Debug.Log(gamesOnTrack[tempTrackIndex]);					
				} else {
					System.Collections.Generic.List<int> availableGamesOnTrack = new System.Collections.Generic.List<int>();
					for(int j = tempTrackIndex + 1; j <= tempTrackIndex + diceMaxNum; ++j){
						if(!gamesOnTrack[j % trackLength].Contains("episode_" + TrackCon_EnglishLv03.episodeName + "_chapter")){
							availableGamesOnTrack.Add(j - tempTrackIndex);
						}
					}
					tempDiceNums[i] = availableGamesOnTrack[UnityEngine.Random.Range(0, availableGamesOnTrack.Count)];
					tempTrackIndex = (tempDiceNums[i] + tempTrackIndex) % trackLength;
										
					UnityEngine.Debug.Log(tempTrackIndex);
					UnityEngine.Debug.Log(gamesOnTrack[tempTrackIndex]);
				}
								
			} else {
				if(gameOrders[i] == "chapter"){
					for(int j = tempTrackIndex + 1; j <= tempTrackIndex + diceMaxNum; ++j) {
						// Looks for the chapter numbered one past those played plus those already
						// planned in this batch; with 2 played and 1 planned it seeks chapter 4.
						if(gamesOnTrack[j % trackLength] == "episode_" + TrackCon_EnglishLv03.episodeName + "_chapter" + (chapterPlayCnt + tempChapterPlayCnt + 1)){
							++tempChapterPlayCnt;
							tempDiceNums[i] = j - tempTrackIndex;
							tempTrackIndex = j % trackLength;
							
							UnityEngine.Debug.Log(tempTrackIndex);
							UnityEngine.Debug.Log(gamesOnTrack[tempTrackIndex]);
							
							break;
						}
					}
				} else {
					System.Collections.Generic.List<int> availableGamesOnTrack = new System.Collections.Generic.List<int>();
					
					// Finds the reach limit: the index of the next wanted chapter, or the sixth
					// space when it is not within six.
					int curachapterIndex = 0;
					for(int j = tempTrackIndex + 1; j <= tempTrackIndex + diceMaxNum; ++j) {
						curachapterIndex = j;
						if(gamesOnTrack[j % trackLength] == "episode_" + TrackCon_EnglishLv03.episodeName + "_chapter" + (chapterPlayCnt + tempChapterPlayCnt + 1)){
							break;
						}
					}
					
					// Only non-chapter spaces up to that limit are candidates, so a game die does
					// not move past the next wanted chapter.
					for(int j = tempTrackIndex + 1; j <= curachapterIndex; ++j){
						if(!gamesOnTrack[j % trackLength].Contains("episode_" + TrackCon_EnglishLv03.episodeName + "_chapter")){
							availableGamesOnTrack.Add(j - tempTrackIndex);
						}
					}
					tempDiceNums[i] = availableGamesOnTrack[UnityEngine.Random.Range(0, availableGamesOnTrack.Count)];
					tempTrackIndex = (tempDiceNums[i] + tempTrackIndex) % trackLength;
					UnityEngine.Debug.Log(tempTrackIndex);					
					UnityEngine.Debug.Log(gamesOnTrack[tempTrackIndex]);
				}
			}
		}
	
		for(int i = 0; i < tempDiceNums.Length; ++i){
			// Stored so EndGame and later instances read the same batch of dice.
			UnityEngine.PlayerPrefs.SetInt(TrackCon_EnglishLv03.episodeName + "_diceNums["+i+"]", tempDiceNums[i]);
		}
		
		return tempDiceNums;
	}
}
