/*
 * Plays the Animator's "Action" state from its start, passing ActionType as a float, only when
 * every object in RobotParts is active.
 */
using UnityEngine;

public class e209_RobotAction : MonoBehaviour
{
    public GameObject[] RobotParts;
    public float ActionType = 3f;

    // Use this for initialization
    void Start()
    {

    }

    public void RobotAction()
    {
        int cnt = 0;
        for (int i = 0; i < RobotParts.Length; i++)
        {
            if (RobotParts[i].activeSelf)
            {
                cnt++;
            }
        }

        // With 4 parts and 3 active nothing plays; with an empty array cnt 0 >= 0, so the action
        // plays.
        if (cnt >= RobotParts.Length)
        {
            GetComponent<Animator>().enabled = true;

            GetComponent<Animator>().SetFloat("ActionType", ActionType);
            GetComponent<Animator>().Play("Action", -1, 0f);
        }
    }
}
