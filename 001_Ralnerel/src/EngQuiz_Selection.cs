using UnityEngine;

public class EngQuiz_Selection : MonoBehaviour {

	public int index;
	public GameObject Dialog_Selection;
	public GameObject Dialog_AnothorSelection;

	public GameObject myobject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
