/*
 * Runs a tap-the-right-character game. Start shows the start scene and shuffles charIndexes, which
 * fixes the order in which targets are asked. Each tap on a touch area is checked against the
 * current target charIndexes[gamePlayCnt]. A correct tap plays the success effect and scene and
 * advances gamePlayCnt, and a wrong tap shows one of two fail scenes. BeginGamePlay and
 * StopGamePlay turn touch input and the idle timer on and off together, and CheckWaitTime shows
 * the current target's hint scene once the player has been idle too long.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharSeekGameCon_E301_C5 : SHGameBase
{
  public GameObject[] touchAreas;
  public GameObject[] askQuestionScenes;

  public AudioSource successSound;
  public AudioSource failSound;
  public AudioSource gameDoneSound;

  public GameObject[] successEffs;
  public GameObject gameDoneEff;

  public int[] charIndexes;
  private int gamePlayCnt;

  public int gamePlayNum = 4;
  private int index;

  void Start()
  {
    startScene.SetActive(true);
    // Shuffled once, so charIndexes[gamePlayCnt] picks the question, wait and success scenes and
    // the touch area that counts as correct for each round.
    ShuffleArray<int>(charIndexes);
  }

  void Update()
  {
    // A time scale of zero means the game is paused, so input and the idle check are both skipped.
    if(Time.timeScale == 0)
      return;

    if(isTouchEnable == true && GetTouch(gameCam, out ray) == true)
    {
      if(Physics.Raycast(ray, out hit) == true)
      {
        hitObj = hit.transform.gameObject;

        for(index = 0; index < touchAreas.Length; ++index)
        {
          if(hitObj == touchAreas[index])
          {
            // Input and the idle timer stop before the result coroutine runs, so a second tap
            // can't be judged while feedback is still playing.
            StopScene(waitScenes);
            StopGamePlay();

            // A tap is correct only when the touched area's position in touchAreas equals the
            // current target, e.g. charIndexes {2,0,1} with gamePlayCnt 0 accepts only
            // touchAreas[2].
            if(index == charIndexes[gamePlayCnt])
            {
              StartCoroutine("ProceedSuccess");
            }
            else
            {
              StartCoroutine("ProceedFail");
            }
            break;
          }
        }
      }
    }

    CheckWaitTime();
  }

  private void AskQuestion()
  {
    // The end test runs before asking, so after gamePlayNum correct answers (4 by default) the end
    // scene shows instead of another question.
    if(gamePlayCnt == gamePlayNum)
    {
      TrackPlayerInfo_EnglishLv03.EndGame(true);
      gameDoneSound.Play();
      gameDoneEff.SetActive(true);
      endScene.SetActive(true);
      gameObject.SetActive(false);
    }
    else
    {
      askQuestionScenes[charIndexes[gamePlayCnt]].SetActive(true);
    }
  }

  private void BeginGamePlay()
  {
    induceEff.SetActive(true);
    SetIsTouchEnable();
    SetWaitCheckTimeNow();
  }

  private void StopGamePlay()
  {
    induceEff.SetActive(false);
    SetIsTouchDisable();
    SetWaitCheckTimeFloatMax();
  }

  private IEnumerator ProceedSuccess()
  {
    successSound.Play();
    successEffs[charIndexes[gamePlayCnt]].SetActive(true);
    // The success scene waits for the particle system's duration, so the effect finishes first.
    yield return new WaitForSeconds(successEffs[charIndexes[gamePlayCnt]].GetComponent<ParticleSystem>().duration);

    successScenes[charIndexes[gamePlayCnt]].SetActive(true);
    // The counter is advanced last, so the effect and scene above still use the target that was
    // just answered.
    ++gamePlayCnt;
  }

  private IEnumerator ProceedFail()
  {
    failSound.Play();

    StopScene(failScenes);

    // The fail scene is chosen by the name of the correct target's touch area, not the one that
    // was tapped.
    if(touchAreas[charIndexes[gamePlayCnt]].name.Contains("Father") == true ||
       touchAreas[charIndexes[gamePlayCnt]].name.Contains("Boots") == true)
    {
      GameObject failScene = failScenes[0];

      failScene.SetActive(true);
    }
    else
    {
      GameObject failScene = failScenes[1];

      failScene.SetActive(true);
    }

    return null;
  }

  protected void CheckWaitTime()
  {
    // Fires once waitTime seconds have passed since waitCheckTime, and the reset is called before
    // the hint scene is shown.
    if((waitCheckTime + waitTime) < Time.time)
    {
      SetWaitCheckTimeFloatMax();
      waitScenes[charIndexes[gamePlayCnt]].SetActive(true);
    }
  }

  /// <summary>
  /// Each pass swaps two random positions, which may be the same. The array is permuted, and no
  /// value is lost or duplicated.
  /// </summary>
  void ShuffleArray<T>(T[] array)
  {
    for(int i = 0; i < array.Length; ++i)
    {
      int randomIdx_1 = UnityEngine.Random.Range(0, array.Length);
      int randomIdx_2 = UnityEngine.Random.Range(0, array.Length);
      T tempValue = array[randomIdx_1];

      array[randomIdx_1] = array[randomIdx_2];
      array[randomIdx_2] = tempValue;
    }
  }
}
