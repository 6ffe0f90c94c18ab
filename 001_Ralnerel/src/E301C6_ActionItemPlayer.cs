/*
 * Passes game steps on to separate action item objects by message name. Each step sends
 * "ActionStart", and the press and success steps first send "SetIndex" with the stored
 * selectedIndex. An idle countdown triggers waitActionItem when it runs out. DontRequireReceiver
 * means a target with no matching method is simply skipped.
 */
using UnityEngine;

public class E301C6_ActionItemPlayer : MonoBehaviour
{
  public GameObject startActionItem;
  public GameObject pressActionItem;
  public GameObject successActionItem;
  public GameObject failActionItem;
  public GameObject endActionItem;
  public GameObject waitActionItem;

  public float waitDelayTime;

  private int selectedIndex;
  private int stepIndex;
  private float limitTime;
  private bool bTimerStart = false;

  void Start()
  {
    // Loads limitTime from waitDelayTime before anything can start the countdown.
    TimerReset();
    GameStart();
  }

  void Update()
  {
    if(Time.timeScale == 0)
      return;

    if(bTimerStart == true)
    {
      limitTime -= Time.deltaTime;

      // After firing, limitTime is reloaded but bTimerStart stays true. The wait item therefore
      // repeats every waitDelayTime seconds (e.g. at 5 s, 10 s, 15 s for 5) until TimerStop.
      if(limitTime < 0)
      {
        TimerReset();
        waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
      }
    }
  }


  void SetPressStep()
  {
    // SetIndex is sent before ActionStart, so the receiver already has the index when its action
    // begins.
    pressActionItem.SendMessage("SetIndex", selectedIndex, SendMessageOptions.DontRequireReceiver);
    pressActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
  }


  void SetSuccessStep()
  {
    successActionItem.SendMessage("SetIndex", selectedIndex, SendMessageOptions.DontRequireReceiver);
    successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
  }


  void SetFailStep()
  {
    failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
  }


  void GameStart()
  {
    startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
  }

  void GameEnd()
  {
    endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
  }


  void TimerStart()
  {
    bTimerStart = true;
  }

  void TimerStop()
  {
    bTimerStart = false;
    TimerReset();
  }

  void TimerReset()
  {
    limitTime = waitDelayTime;
  }

  /// <summary>
  /// Stored for the later press and success steps to forward.
  /// </summary>
  void SetIndex(int index)
  {
    selectedIndex = index;
  }
}
