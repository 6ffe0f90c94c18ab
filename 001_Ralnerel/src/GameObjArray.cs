using UnityEngine;

[System.Serializable]
public class GameObjArray
{
	public GameObject[] gameObjArray ;
}
