using UnityEngine;
using System.Collections.Generic;

public class EngQuizTypeCon : MonoBehaviour
{
	/// <summary>
	/// 각각의 type별 Prefab에 연속되지 않는 Random 숫자를 기반으로 기계적 연출을 돕기 위해서 사용하는 변수
	/// </summary>
	public List<int> indexList;
	public GameObject typeIntroScene;

	private void Awake()
	{
		EngQuizMainCon.ShfflerArr<int>(indexList);
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
	}

	public int GetChainedIndex()
	{
		int val = indexList[0];
		indexList.RemoveAt(0);
		return val;
	}
}
