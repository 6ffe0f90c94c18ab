using UnityEngine;

public class e103_TimeCounter : MonoBehaviour {

	public GameObject[] Number_Ary;
	private int LastNumIndex = 0;
	
	public bool isCount = false;
	public int CurrentIndex = 0;
	
	public float BounceScaleRate = 0.1f;
	public float BounceTime = 0.3f;
	public string BounceEaseType = "easeOutQuad";
	private Vector3 BaseScale = Vector3.one;
	
	private float CheckCountTime = 1.0f;//시간 체크용 시간 치환변수
	
	// Use this for initialization
	void Start () {
		HideNumber();
	}
	
	// Update is called once per frame
	void Update () {
		if(isCount)
		{
			CheckCountTime += Time.deltaTime;
			if(CheckCountTime >= 1.0f)
			{
				CheckCountTime = 0.0f;
				ShowNumber(CurrentIndex.ToString());
				
				CurrentIndex--;
				if(CurrentIndex < 0)
				{
					isCount = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the timer.
	/// </summary>
	public void StartTimer()
	{
		isCount = true;
		CheckCountTime = 1.0f;
		CurrentIndex = (Number_Ary.Length - 1);
	}
	
	/// <summary>
	/// Stops the timer.
	/// </summary>
	public void StopTimer()
	{
		isCount = false;
		CheckCountTime = 1.0f;
		CurrentIndex = (Number_Ary.Length - 1);
	}
	
	/// <summary>
	/// Shows the number.
	/// </summary>
	/// <param name='strIndex'>
	/// String index.
	/// </param>
	public void ShowNumber(string strIndex)
	{
		int index = int.Parse(strIndex);
		if(Number_Ary[LastNumIndex].activeSelf == true)
		{
			Number_Ary[LastNumIndex].SetActive(false);
		}
		
		LastNumIndex = index;
		Number_Ary[index].SetActive(true);
	}	
	
	/// <summary>
	/// Hides the number.
	/// </summary>
	public void HideNumber()
	{
		for(int i = 0; i < Number_Ary.Length; i++)
		{
			Number_Ary[i].SetActive(false);
		}
	}
}
