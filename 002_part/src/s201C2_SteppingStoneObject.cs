using UnityEngine;
[System.Serializable]

/**
 * 징검다리 객체를 관리한다.
 */
public class s201C2_SteppingStoneObject : MonoBehaviour {
	public int myType = -1; // Circle : 0, Square : 1, Trangle : 2
	public GameObject[] figure; // 원, 사각, 삼각 객체를 갖는다.

	public GameObject[] ableToJumpFigure = null; // 갈 수 있는 객체를 알고 있다.
	public bool isAutoJumpMode = false;
	public GameObject autoJumpPosition; // 실패시 미끄러지는 위치 (이위치에 가면 성공으로 간주함.)
	public AudioClip O_feedbackSE;
	public AudioClip X_feedbackSE;	

	public void Start () {
		if(myType >= 0)
			figure[myType].SetActive(true);
	}

	public void Update () {

	}
	/**
	* 해당 타입의 도형 이미지를 보여준다.
	*@param	int type : 보여줄 도형의 타입
	*/
	public void SetFigure(int type)
	{
		DeActiveAll();
		if(type >= 0)
			figure[type].SetActive(true);
	}
		/**
	* 해당 타입의 도형 이미지를 보여준다.
	*@param	String type : 보여줄 도형의 이름
	*/
	public void SetFigure(string type)
	{
		DeActiveAll();
		switch(type)
		{
		  case "circle":
		  figure[0].SetActive(true);
		  myType = 0;
		  break;
		  
		  case "square":
		  figure[1].SetActive(true);
		  myType = 1;
		  break;
		  
		  case "triangle":
		  figure[2].SetActive(true);
		  myType = 2;
		  break;
		}
	}
	/**
	* 셋 중에 하나를 랜덤하게 보여준다.
	*/
	public void SetFigureRandom()
	{
		myType = Random.Range(0, figure.Length);
		figure[myType].SetActive(true);
		
	}
	/**
	* 현재 juggling돼는 도형들을 모두 사라지게 한다.
	*/
	public void DeActiveAll()
	{
		foreach(Transform tr in transform) // 모든 징검다리의 도형들을을 닫음
		{
			if(tr.gameObject.active)
				tr.gameObject.SetActive(false);
		}
	}
	
	/**
	* 자동 점프의 목적지를 리턴한다
	*/
	public GameObject GetAutoJumpObject()
	{
		return autoJumpPosition.gameObject;
	}
	/**
	* 자동점프모드 인지 리턴한다
	*/
	public bool IsAutoJump()
	{
		return isAutoJumpMode;
	}
	/**
	* 잘못된 징검돌돌을 밟았을때 흔들리는 효과
	*/
	public void ShakeStone()
	{
		audio.PlayOneShot(X_feedbackSE);

		iTween.MoveBy(gameObject, iTween.Hash ("z",0.05f,"time",0.1f,"easeType",iTween.EaseType.linear));
		iTween.MoveBy(gameObject, iTween.Hash ("z",-0.10f,"time",0.2f, "delay", 0.1f,"easeType",iTween.EaseType.linear));
		iTween.MoveBy(gameObject, iTween.Hash ("z",0.1f,"time",0.2f,"delay",0.3f,"easeType",iTween.EaseType.linear));
		iTween.MoveBy(gameObject, iTween.Hash ("z",-0.05f,"time",0.1f,"delay",0.5f,"easeType",iTween.EaseType.linear));
	}
	/**
	* 이 발판이 성공했을때의 효과
	*/
	public void SuccessStone()
	{
		audio.PlayOneShot(O_feedbackSE);

		iTween.ScaleBy(gameObject, iTween.Hash ("x",1.3f,"y",1.3f, "z",1.3f,"time",0.3f,"easeType",iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash ("x",1,"y",1, "z",1,"time",0.3f,"delay",0.4f,"easeType",iTween.EaseType.linear));
	}
}
