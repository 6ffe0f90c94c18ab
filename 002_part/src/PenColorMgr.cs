using UnityEngine;

//++ 05_12_24_IcecreamStore  에서 네번째 아이스크림 칠하기 미니게임

[System.Serializable]

public class PenColorMgr : MonoBehaviour 
{
	// Use this for initialization
	public virtual void Start () 
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	
	}
}
