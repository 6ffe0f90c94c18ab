using UnityEngine;

public class Level_1_Ending_Check : MonoBehaviour {

	public string episodeName;

	
	// Use this for initialization
	public void Start () {
		if( !string.IsNullOrEmpty( episodeName ) )
			PlayerPrefs.SetInt( episodeName , 1 );
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
