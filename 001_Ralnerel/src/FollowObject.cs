using UnityEngine;

public class FollowObject : MonoBehaviour
{
    public Transform followTargetTran;
	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
