/*
 * Sets up the stepping-stone path from a two-figure pattern and shows the matching ending dialog.
 * Start first gives every child stone a random figure, then picks two distinct figures as the
 * pattern. It lays that pattern alternately on the four tutorial stones and then on a random path
 * of neighbouring stones. The icons mirror the pattern, and the jump script calls ZoomInOutIcon
 * through SendMessage, passing its tutorial counter as the index.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]

/**
 * 징검다리의 각 개체를 관리하며, 게임 성공에 관한 패턴을 파악한다.
 */
public class s201C2_SteppingStoneMng : MonoBehaviour {
	private GameObject[] tmpFigureArray; // 원, 삼각형, 사각형
	/// <summary>
	/// Pool of figure names; GetTwoFigure removes each pick, so the two pattern figures always
	/// differ.
	/// </summary>
	private Array figures = new Array("circle", "square", "triangle");
	/// <summary>
	/// Which of the two pattern slots the next stone gets; only ever 0 or 1.
	/// </summary>
	private int patternFigureIndex = 0;
	private GameObject nowFigure;
	private GameObject previousFigure;
	public string[] patternFigure = new string[2]; // 진행해야하는 원과 사각형 메모리
	public int[] patternFigureINT = new int[2]; // 진행해야하는 원과 사각형 메모리를 int형으로 바꾼것.
	public GameObject ss01;
	public GameObject ss11;
	public GameObject ss21;
	public GameObject ss31;
	public GameObject icon01;
	public GameObject icon02;
	public GameObject icon03;
	public GameObject icon04;
	// 마지막 징검다리에 들어갈 대사
	public GameObject endingDialog01;
	public GameObject endingDialog10;
	public GameObject endingDialog02;
	public GameObject endingDialog20;
	public GameObject endingDialog12;
	public GameObject endingDialog21;

	public void Awark()
	{

	}

	/// <summary>
	/// The order matters: the random fill must run before the pattern stones overwrite it, and
	/// CreatePatternPath starts from the nowFigure and previousFigure that the tutorial path sets.
	/// </summary>
	public void Start () {
		SetDefaultSetUp();
		GetTwoFigure();
		CreateTutorialPatternPath ();	
		CreatePatternPath();
	}

	public void Update () {

	}

	public void SetDefaultSetUp()
	{
		foreach(Transform tr in transform) // 모든 징검다리를 circle, square, triangle 셋 중 하나로 설정함
		{
			tr.gameObject.SendMessage("SetFigureRandom");
		}
	}

	public void GetTwoFigure()
	{
		// The first draw picks from three names, the second from the two left. For example,
		// picking 1 takes "square" and leaves circle and triangle for slot 1.
		int tmpFigureNum = Random.Range(0, figures.length); // 0, 1, 2 중 하나를 골라냄
		string str = (string)figures[tmpFigureNum];
		patternFigure[0] = str.ToString();
		icon01.gameObject.SendMessage("SetFigure",figures[tmpFigureNum].ToString());
		icon03.gameObject.SendMessage("SetFigure",figures[tmpFigureNum].ToString());
		figures.RemoveAt(tmpFigureNum); // 행사한 것은 지운다.

		tmpFigureNum = Random.Range(0, figures.length); // 0, 1, 2 중 하나를 골라냄
		str = (string)figures[tmpFigureNum];
		patternFigure[1] = str.ToString();
		icon02.gameObject.SendMessage("SetFigure",figures[tmpFigureNum].ToString());
		icon04.gameObject.SendMessage("SetFigure",figures[tmpFigureNum].ToString());
		figures.RemoveAt(tmpFigureNum); // 행사한 것은 지운다.
		
		// Turns the names into the stones' type codes (circle 0, square 1, triangle 2), which
		// FinishedDialog uses.
		for(int i = 0; i<2; i++){
			string stringVariable = patternFigure[i];

			switch(stringVariable){
			    case "circle":
			        patternFigureINT[i] = 0;
			        break;
			    case "square":
			        patternFigureINT[i] = 1;
			        break;
			    case "triangle":
			        patternFigureINT[i] = 2;
			        break;
			}	
		}		
		Debug.Log("patternFigure[0] = "+patternFigure[0] +"      patternFigure[1] = " +  patternFigure[1]);
	}


	/**
	* 튜토리얼 모드의 패턴 경로를 생성한다. (대체로 2개의 도형을 나열)
	*/
	public void CreateTutorialPatternPath()
	{
		// The four stones get A, B, A, B, and the index is back at 0 when the random path starts.
		ss01.gameObject.SendMessage("SetFigure",patternFigure[patternFigureIndex]);
		SetPatternFigureIndex();
		ss11.gameObject.SendMessage("SetFigure",patternFigure[patternFigureIndex]);
		SetPatternFigureIndex();
		ss21.gameObject.SendMessage("SetFigure",patternFigure[patternFigureIndex]);
		SetPatternFigureIndex();
		ss31.gameObject.SendMessage("SetFigure",patternFigure[patternFigureIndex]);
		SetPatternFigureIndex();

		nowFigure = ss31;
		previousFigure = ss21;
	}

	/**
	* 일반 모드의 패턴 경로를 생성한다. (대체로 4개의 도형을 나열)
	*/
	public void CreatePatternPath()
	{
		int tmpNum;
		// Each step jumps to a random neighbour of the current stone other than the one just left.
		// It places the next alternating figure there, and stops only once the path lands on ss70
		// or ss72.
		while(true)
		{
			tmpFigureArray = nowFigure.GetComponent<s201C2_SteppingStoneObject>().ableToJumpFigure;
			tmpNum = Random.Range(0, tmpFigureArray.Length); // 0~2 중 하나를 선택
			if(tmpFigureArray[tmpNum].gameObject != previousFigure.gameObject) // 직전에 밟았던 발판은 포함되면 안된다.
			{
				tmpFigureArray[tmpNum].gameObject.SendMessage("SetFigure",patternFigure[patternFigureIndex]);
				SetPatternFigureIndex();
				previousFigure = nowFigure;
				nowFigure = tmpFigureArray[tmpNum].gameObject;
				if(nowFigure.name == "ss70" || nowFigure.name == "ss72") // 70은 원, 72는 삼각형
					break;
			}
		}
	}
	/**
	* 하나의 패턴 모양을 바꾼다.
	*/
	public void SetPatternFigureIndex()
	{
		patternFigureIndex++;
		// Toggles between 0 and 1.
		if(patternFigureIndex > 1)
			patternFigureIndex = 0;
	}
	/**
	* 현재의 패턴 인덱스를 리턴해준다.
	*/
	public int GetPatternFigureIndex()
	{
		return patternFigureIndex;
	}
	/**
	* 튜토리얼이 끝났다.
	*/
	public IEnumerator FinishedDialog()
	{
		yield return new WaitForSeconds(2);

		// Joins the two codes into a key. Pattern circle then triangle gives codes 0 and 2, so the
		// key is "endingDialog02". Since the figures differ, the six cases cover every pair.
		string tmp = "endingDialog"+patternFigureINT[0]+patternFigureINT[1];

		switch(tmp.ToString()){
		case "endingDialog01":
			endingDialog01.gameObject.SetActive(true);
			break;
		case "endingDialog10":
		    endingDialog10.gameObject.SetActive(true);
		    break;
		    
		case "endingDialog02":
			endingDialog02.gameObject.SetActive(true);
			break;
			
		case "endingDialog20":
		    endingDialog20.gameObject.SetActive(true);
		    break;
		    
		    
		case "endingDialog12":
			endingDialog12.gameObject.SetActive(true);
			break;
		case "endingDialog21":
		    endingDialog21.gameObject.SetActive(true);
		    break;
		}
}
	
	public void ZoomInOutIcon(int index)
	{
		// Indices 0 to 3 zoom icon01 to icon04 in pattern order; other values do nothing.
		switch(index)
		{
			case 0:
				icon01.GetComponent<s201C2_OnceZoomInOut>().ZoomInOut();
			break;
			case 1:
				icon02.GetComponent<s201C2_OnceZoomInOut>().ZoomInOut();
				break;
			case 2:
				icon03.GetComponent<s201C2_OnceZoomInOut>().ZoomInOut();
				break;
			case 3:
				icon04.GetComponent<s201C2_OnceZoomInOut>().ZoomInOut();
				break;
		}
	}
}
