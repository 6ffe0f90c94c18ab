/*
 * Builds the quiz result window from results that quiz scenes store in static lists through
 * SaveQuizResult and SaveMedalInfo. On Start, ShowMedalInfo walks medalShowInfoList alongside
 * correctCntList and totals questions and correct answers per category. It awards a medal for each
 * fully correct set, places the badges of the categories present, and writes the average and
 * per-category percentages. It then probes the network, and once that finishes, on either outcome,
 * the static lists and medalShowInfoList are emptied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EngQuizResultCon : MonoBehaviour {

    //퀴즈 카테고리 정의
    private enum Category
    {
        phonics,
        voca,
        sentence
        //2개밖에 필요없는 경우는 twoCatehory에 세팅된 스프라이트가 나온다. 
    }

    //Level에서 보여줄 카테고리의 개수
    private const int categoryCnt = 3;

    public GameObject confirmGoToKidswattsPopup;

    [Header ("퀴즈 결과 창의 이름 부분")]
    public UILabel quizResultWindowLabel;
    [Header ("Step 정보")]
    public UILabel stepLabel;
    [Header ("퀴즈 Total Score 정보 부분")]
    public UILabel scoreTotalLabel;
    [Header ("획득한 Medal의 총 개수 부분")]
    public UILabel getMedalTotalCntLabel;
    [Header ("Comment 삽입")]
    public UILabel commentLabel;
    [Header ("리깅답지 창 하단 문구 삽입")]
    public UILabel bottomLabel;
    [Header ("킹스칸 바로가기 버튼")]
    public UILabel kidswattsButtonLabel;

    [Header ("카테고리 이름")]
    public UILabel[] categoryNameLabelArr = new UILabel[categoryCnt];
    [Header ("카테고리 별 점수 표시")]
    public UILabel[] categoryScoreLabelArr = new UILabel[categoryCnt];
    [Header ("베팅 된 색으로 변하는 라벨")]
    public UISprite[] categoryBGSpriteArr = new UISprite[categoryCnt];
    [Header ("SetParent 시킬 대상")]
    public Transform[] twoCategoryFormArr = new Transform[2];
    public Transform[] threeCategoryFormArr = new Transform[3];
    private string unitID;
    private TextAsset quizXML;
    private List<MedalShowInfo> medalShowInfoList = new List<MedalShowInfo>();
    // Level 전체 퀴즈 개수
    private int quizTotalCnt;
    // 맞힌 퀴즈 개수
    private int quizCorrectTotalCnt;
    // 획득한 Medal 개수
    private int getMedalTotalCnt;
    // 카테고리별 퀴즈 개수
    private int[] categoryQuizTotalCntArr = new int[categoryCnt];
    // 카테고리별 정답 개수
    private int[] correctCategoryQuizCntArr = new int[categoryCnt];

    // 퀴즈 진행 중 저장되는 정보
    private static string quizName = null;
    /// <summary>
    /// Static lists outlive this component and scene loads, so results gathered in earlier scenes
    /// are still present when this window starts.
    /// </summary>
    private static List<Hashtable> quizResultHashTableList = new List<Hashtable>();
    private static List<Hashtable> medalResultHashTableList = new List<Hashtable>();
    private static List<int> medalIDList = new List<int>();
    private static List<int> correctCntList = new List<int>();

    // 메달 세팅 함수
    private void Start()
    {
        SetMedalInfo();
        SetLabelString();
        ShowMedalInfo();
    }

	#region SetInfo
	/// <summary>
	/// Medal 정보 세팅.
	/// </summary>
	private void SetMedalInfo()
    {
    }

    /// <summary>
    /// Label에서 보여지는 문자열 세팅.
    /// </summary>
    private void SetLabelString()
    {
    }
	#endregion

	#region Medal Show.
	/// <summary>
	/// 보여져야 하는 Medal을 받아와서 보여준다.
	/// </summary>
	private void ShowMedalInfo()
	{
		// correctCntList is read with the same index, so it must hold one count per
		// medalShowInfoList entry in the same order; medalCategory must be 0 to 2 to index the
		// per-category arrays.
		int medalShowInfoListCnt = medalShowInfoList.Count;
		int medalCategory = 0;

		List<GameObject> categoryList = new List<GameObject>();
		//1. Quiz 결과를 체크해서 카테고리 표시를
		for (int i = 0; i < medalShowInfoListCnt; i++)
		{
			quizTotalCnt += medalShowInfoList[i].totalNum;
			quizCorrectTotalCnt += correctCntList[i];
			MedalShowInfo medalInfo = medalShowInfoList[i];
			medalCategory = medalInfo.medalCategory;

			categoryQuizTotalCntArr[medalCategory] += medalInfo.totalNum;
			correctCategoryQuizCntArr[medalCategory] += correctCntList[i];


			// categoryList holds each category background at most once: the inner loop stops on a
			// match, and adds the object only after the last entry fails to match.
			if (categoryList.Count == 0)
			{
				categoryList.Add(categoryBGSpriteArr[medalCategory].gameObject);
			}
			else
			{
				for (int j = 0; j < categoryList.Count; j++)
				{
					if (categoryList[j] == categoryBGSpriteArr[medalCategory].gameObject)
						break;

					if (j == categoryList.Count - 1)
					{
						categoryList.Add(categoryBGSpriteArr[medalCategory].gameObject);
					}
				}
			}

			
			//hashTable for return to kswts
			Hashtable sendMsg = new Hashtable();
			sendMsg.Add("id", medalInfo.medalID.ToString());
			
			string strCreatedNewMedal = string.Empty;
			
			// A medal is earned only for a perfect set, e.g. 5 of 5 gives status 1 while 4 of 5
			// gives 0.
			if (medalInfo.totalNum == correctCntList[i])
			{
				strCreatedNewMedal = "1";
				sendMsg.Add("status", "1");
				getMedalTotalCnt++; //메달을 얻은 카운트 증가. 
			}
			else
			{
				strCreatedNewMedal = "0";
				sendMsg.Add("status", "0");
			}

			// The medal ID string, with any double quotes removed, is the PlayerPrefs key, and "1"
			// or "0" is the value.
			PlayerPrefs.SetString(medalInfo.medalID.ToString().Replace("\"", string.Empty), strCreatedNewMedal);
			medalResultHashTableList.Add(sendMsg);

		}
		// Sorting by name fixes which badge lands in which form slot.
		categoryList.Sort(CompareGameObjName);	
		int medalCategorycnt = categoryList.Count;
		for (int i = 0; i < medalCategorycnt; i++)
		{
			// Two categories use the two-slot layout and three use the three-slot layout; any
			// other count, such as one, leaves badges where they already are.
			if (medalCategorycnt == twoCategoryFormArr.Length)
			{
				categoryList[i].transform.position = twoCategoryFormArr[i].position;
				categoryList[i].SetActive(true);
			}
			else if (medalCategorycnt == threeCategoryFormArr.Length)
			{
				categoryList[i].transform.position = threeCategoryFormArr[i].position;
				categoryList[i].SetActive(true);
			}
			else
			{
				categoryList[i].SetActive(true);
			}
		}

		//2. 카테고리 표시를 해결한 이후에는 그냥 점수 계산식을 그대로 가져와서 글로벌 점수 표시하면 된다.
		float score = 0;
		int totalScoreAvg = 0;

		int totalScore = 0;

		for (int i = 0; i < categoryQuizTotalCntArr.Length; i++)
		{
			if (categoryQuizTotalCntArr[i] != 0)
			{
				score = correctCategoryQuizCntArr[i] * 100f / categoryQuizTotalCntArr[i];
				totalScore += (int)score;
			}
		}
		// The mean of truncated category percentages, not weighted by question count: 3 of 4 (75)
		// and 2 of 3 (66) give 141 / 2 = 70 by integer division; no categories gives 0 instead of
		// dividing by zero.
		totalScoreAvg = medalCategorycnt > 0 ? totalScore / medalCategorycnt : 0;
		Debug.Log("categoryList.Count =====>" + medalCategorycnt);
		Debug.Log("Score =====>" + score);
		Debug.Log("totalScore =====>" + totalScore);

		scoreTotalLabel.text = totalScoreAvg.ToString();
		getMedalTotalCntLabel.text = getMedalTotalCnt.ToString();

		// Each label shows its category's truncated percentage, or 0% for a category with no
		// questions.
		for (int i = 0; i < categoryQuizTotalCntArr.Length; i++)
		{
			if (categoryQuizTotalCntArr[i] == 0)
			{
				score = 0;
			}
			else
			{
				score = correctCategoryQuizCntArr[i] * 100f / categoryQuizTotalCntArr[i];
			}
			totalScoreAvg = (int)score;
			categoryScoreLabelArr[i].text = totalScoreAvg.ToString() + "%";
		}

		GALog.ScreenLog("popup_quizresult_" + unitID);
		
		Callback callFunc = new Callback (Confirm);
		ConnCheck (callFunc);
	}
	#endregion

	#region wifi check and kidswatts connetCheck
	/// <summary>
	/// 네트워크 연결을 확인한 뒤, 연결되지 않으면 전달받은 함수를 호출한다.
	/// </summary>
	public void ConnCheck(Callback callFunc)
	{
		StartCoroutine(CheckConnection(callFunc));
	}

	/// <summary>
	/// Only a failed request invokes the callback, which is Confirm here; a success clears the same
	/// static state inline.
	/// </summary>
	private IEnumerator CheckConnection(Callback callBackAction)
	{
		WWW www = new WWW("203.0.113.10"); // Any page in the Internet or your website URL
		yield return www;


		if (www.error != null)
		{
			www.Dispose();
			callBackAction.Invoke();
			yield break;
		}
		www.Dispose();

		quizName = null;
		medalIDList.Clear();
		correctCntList.Clear();
		medalShowInfoList.Clear();
		quizResultHashTableList.Clear();
		medalResultHashTableList.Clear();

		yield break;
	}

	/// <summary>
	/// quiz 에 받아와지는 static 정보들을 초기화 해준다.
	/// </summary>
	private void Confirm()
	{
		quizName = null;
		medalIDList.Clear();
		correctCntList.Clear();
		medalShowInfoList.Clear();
		quizResultHashTableList.Clear();
		medalResultHashTableList.Clear();
	}
	#endregion
	#region Score publish
	/// <summary>
	/// Each call appends an id with result "1" or "0"; entries accumulate until the result window
	/// clears them.
	/// </summary>
	public static void SaveQuizResult(int p_QuizID, bool isCorrect)
	{        
		Hashtable sendMsg = new Hashtable();
		sendMsg.Add("id", p_QuizID.ToString());
		if (isCorrect)
		{
			sendMsg.Add("result", "1");
		}
		else
		{
			sendMsg.Add("result", "0");
		}
		quizResultHashTableList.Add(sendMsg);
	}

	// Medal ID, Correct Cnt
	public static void SaveMedalInfo(int p_MedalID, int p_CorrectCnt)
	{
		// quizName keeps the scene name from the first call after a clear.
		if (quizName == null)
		{
			quizName = Application.loadedLevelName;
		}
		
		medalIDList.Add(p_MedalID);
		correctCntList.Add(p_CorrectCnt);
	}
	#endregion
	#region Button handler
	public void OnClickWindowExitButton()
    {
    }

    public void OnClickKidsWattsButton()
    {
        confirmGoToKidswattsPopup.SetActive(true);
    }

	public void OnClickOutOfTouchArea()
	{
	}
	#endregion
	/// <summary>
	/// Orders by string.CompareTo on the names, which is culture-sensitive.
	/// </summary>
	private int CompareGameObjName(GameObject x, GameObject y)
	{
		return x.name.CompareTo(y.name);
	}

	/// <summary>
	/// One medal set: totalNum is its question count, and medalCategory is its index into the
	/// per-category arrays and badges.
	/// </summary>
	public class MedalShowInfo
	{
		public int medalID;
		public int totalNum;
		public int medalCategory;
	}
}
