using UnityEngine;

public class ContollerRotate : MonoBehaviour
{
    public GameObject moveTarget;
	// Use this for initialization
	void Start () 
    {
        iTween.RotateAdd(gameObject, iTween.Hash("y", -360, "time", 3, "delay", 0, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
         iTween.MoveBy(moveTarget, iTween.Hash("y", 3.0f, "time", 1, "delay", 0, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
