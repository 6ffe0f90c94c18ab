/*
 * While startAction is true, turns target each frame to face lookatPosition, using the target's
 * own height for the look point so it stays level.
 */
using UnityEngine;

public class LookAtController : MonoBehaviour
{
    public float delayTime;
    public GameObject target;
    public GameObject lookatPosition;
    public bool startAction;
	// Use this for initialization
	void Start () 
    {
	    
	}

    void ActionStart()
    {
        startAction = true;
    }

    void ActionStop()
    {
        startAction = false;
    }

    
	// Update is called once per frame
	void Update () 
    {
        if (startAction)
        {

            Vector3 TargetPoint = lookatPosition.transform.position;
            TargetPoint.y = target.transform.position.y;
            target.transform.LookAt(TargetPoint);
        }
	}
}
