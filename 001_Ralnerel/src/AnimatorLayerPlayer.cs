/*
 * Flips every listed Animator between two states on each SwitchingStart call, setting the Switch
 * and LoopAction bools opposite to each other and writing the parsed number into the float of the
 * state being entered.
 */
using UnityEngine;

public class AnimatorLayerPlayer : MonoBehaviour
{
    public Animator[] targetAnimator;

    void Start()
    {
    }

    void SwitchingStart(string index)
    {
        // float.Parse throws on text that is not a number; "2" gives 2f for whichever float gets
        // set.
        float type = float.Parse(index);
        for (int i = 0; i < targetAnimator.Length; i++)
        {
            if (targetAnimator[i].GetBool("Switch"))
            {
                targetAnimator[i].SetFloat("LoopActionType", type);
                targetAnimator[i].SetBool("LoopAction", true);
                targetAnimator[i].SetBool("Switch", false);
            }
            else
            {
                targetAnimator[i].SetFloat("SwitchType", type);
                targetAnimator[i].SetBool("Switch", true);
                targetAnimator[i].SetBool("LoopAction", false);
            }
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
