using UnityEngine;

public class LastCompleteSceneToSave : MonoBehaviour {
	public enumThisSceneType endingPosition;

	// Use this for initialization
	public void Start () {
		PlayerPrefs.SetString( "level2LastPlace", endingPosition.ToString() );

		gameObject.SetActive( false );
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
