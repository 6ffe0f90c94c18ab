/*
 * Plays cutscenes by activating their objects. Success, fail and hint each pick one at random from
 * their arrays, clear activates a single object, and guides and counts take an index passed as a
 * string.
 */
using UnityEngine;

public class e211_W4_DialogManager : MonoBehaviour {

	public GameObject[] CS_Guides;

	public GameObject[] CS_Hints;
	public GameObject CS_Clear;

	public GameObject[] CS_Success;
	public GameObject[] CS_Fail;

	public GameObject[] CS_Count;

	// Use this for initialization
	void Start () {
	
	}

	public void Play_CS_Success()
	{
		if(CS_Success.Length > 0)
		{
			// The int overload of Random.Range excludes the upper bound, so any element can be
			// chosen and none past the end.
			int randNum = Random.Range(0, CS_Success.Length);
			CS_Success[randNum].SetActive(true);
		}
	}

	public void Play_CS_Fail()
	{
		if(CS_Fail.Length > 0)
		{
			int randNum = Random.Range(0, CS_Fail.Length);
			CS_Fail[randNum].SetActive(true);
		}
	}

	public void Play_CS_Hints()
	{
		if(CS_Hints.Length > 0)
		{
			int randNum = Random.Range(0, CS_Hints.Length);
			CS_Hints[randNum].SetActive(true);
		}
	}

	public void Play_CS_Clear()
	{
		if(CS_Clear != null)
		{
			CS_Clear.SetActive(true);
		}
	}

	public void Play_CS_Guides(string strIndex)
	{
		// An index at or past the array length is ignored; for example, "3" with three guides does
		// nothing.
		if((CS_Guides.Length > 0)&&(int.Parse(strIndex) < CS_Guides.Length))
		{
			CS_Guides[int.Parse(strIndex)].SetActive(true);
		}
	}

	public void Play_CS_Count(string strIndex)
	{
		if((CS_Count.Length > 0)&&(int.Parse(strIndex) < CS_Count.Length))
		{
			CS_Count[int.Parse(strIndex)].SetActive(true);
		}
	}
}
