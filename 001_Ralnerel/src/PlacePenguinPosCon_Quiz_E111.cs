/*
 * Every frame, places the penguin at movePosition while any object in conArr is active, and
 * otherwise returns it to the world position recorded at Start.
 */
using UnityEngine;

public class PlacePenguinPosCon_Quiz_E111 : MonoBehaviour {

    public GameObject penguin;
    public GameObject[] conArr;
    public Vector3 movePosition;
    protected Vector3 originPos;
	void Start () {
        originPos = penguin.transform.position;
	}
	
	void Update () {
        if (isActiveCon())
        {
            penguin.transform.position = movePosition;
        }
        else
        {
            penguin.transform.position = originPos;
        }
	}
    bool isActiveCon()
    {
        for (int i = 0; i < conArr.Length; i++)
        {
            if (conArr[i].activeSelf)
            {
                return true;
            }
        }
        return false;
    }
}
