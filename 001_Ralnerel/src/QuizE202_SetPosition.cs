/*
 * SetPosition copies TargetPoint's world position and local scale onto BaseObj.
 */
using UnityEngine;

public class QuizE202_SetPosition : MonoBehaviour {
    public GameObject BaseObj;
    public GameObject TargetPoint;
	// Use this for initialization
	void Start () {
	
	}
	
    public void SetPosition()
    {
        BaseObj.transform.position = TargetPoint.transform.position;
        BaseObj.transform.localScale = TargetPoint.transform.localScale;
    }
}
