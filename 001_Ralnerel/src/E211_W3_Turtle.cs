/*
 * Spawns a crash effect at the turtle's position and activates the crash cutscene object when
 * Crash is called. DestroyObj only turns off the turtle's collider and leaves the object in the
 * scene.
 */
using UnityEngine;

public class e211_W3_Turtle : MonoBehaviour {

	public GameObject TurtleObj;
	public GameObject Eff_Crash;

	public GameObject CS_Crash;

	public float ScaleRate = 1.5f;
	public float FadeTime = 0.3f;
	public string FadeEaseType = "linear";

	// Use this for initialization
	void Start () {
		if(TurtleObj == null)
		{
			TurtleObj = gameObject;
		}
	}

	public void Crash()
	{
		if(Eff_Crash!=null)
		{
			GameObject tempObj = Instantiate(Eff_Crash) as GameObject;
			tempObj.transform.position = TurtleObj.transform.position;
			tempObj.SetActive(true);
		}
		CS_Crash.SetActive(true);
	}

	public void DestroyObj()
	{
		TurtleObj.collider.enabled = false;
	}
}
