/*
 * Flips ActivateTarget between active and inactive every repeatTime seconds. stime resets to 0
 * after each flip, dropping any deltaTime overshoot, but is not reset on enable, so time counted
 * earlier carries over.
 */
using UnityEngine;

public class LoopActivator : MonoBehaviour
{
    public GameObject ActivateTarget;

    private bool isStop;
    private float stime;
    public float repeatTime;
    void OnEnable()
    {
        isStop = false;
    }

    
	// Update is called once per frame
	void Update () 
    {
        if (!isStop)
        {
            stime += Time.deltaTime;
            if (stime >= repeatTime)
            {
                if (ActivateTarget.activeSelf)
                {
                    ActivateTarget.SetActive(false);
                }
                else
                {
                    ActivateTarget.SetActive(true);
                }

                stime = 0;
            }
        }
	}
}
