/*
 * Runs the object from StartPoint to EndPoint over and over while an animator loop flag is set.
 * OnEnable resets it to BasePoint with the loop animation off. Each tween completion calls
 * RunComplete, which jumps back to StartPoint and restarts the run while isLoop holds. StopLoopRun
 * ends the loop, returns the object to BasePoint and plays the completion action.
 */
using UnityEngine;

public class e212_MoveLoop : MonoBehaviour
{
    public GameObject BasePoint;
    public GameObject StartPoint;
    public GameObject EndPoint;
    private bool isLoop;

    public float CompleteActionType = 1f;
    public float MoveActionType = 1f;
    public float MoveSpeed = 1f;
    public string MoveEaseType = "linear";

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Stops any tween left running from before the object was disabled, so the reset position
        // is not overwritten.
        iTween.Stop(gameObject);
        transform.position = BasePoint.transform.position;
        transform.rotation = BasePoint.transform.rotation;
        GetComponent<Animator>().SetBool("LoopAction", false);
    }

    public void StartLoopRun()
    {
        if (isLoop == false)
        {
            isLoop = true;
            GetComponent<Animator>().SetFloat("LoopActionType", MoveActionType);
            GetComponent<Animator>().SetBool("LoopAction", true);
            // With "speed", the duration depends on distance: at MoveSpeed 1, a 5-unit run lasts
            // about 5 s.
            iTween.MoveTo(gameObject,
                            iTween.Hash("position", EndPoint.transform,
                                        "speed", MoveSpeed,
                                        "easetype", MoveEaseType,
                                        "oncomplete", "RunComplete",
                                        "oncompletetarget", gameObject));
        }
    }

    public void RunComplete()
    {
        if (isLoop == true)
        {
            // isLoop is cleared first so the guard in StartLoopRun lets the restart through; the
            // restart sets it again.
            isLoop = false;
            transform.position = StartPoint.transform.position;
            StartLoopRun();
        }
    }

    public void StopLoopRun()
    {
        isLoop = false;
        // Stopping the tween means RunComplete is not reached, so no restart follows.
        iTween.Stop(gameObject);
        transform.position = BasePoint.transform.position;


        GetComponent<Animator>().SetBool("LoopAction", false);
        GetComponent<Animator>().SetFloat("ActionType", CompleteActionType);
        GetComponent<Animator>().Play("Action", -1, 0);
    }
}
