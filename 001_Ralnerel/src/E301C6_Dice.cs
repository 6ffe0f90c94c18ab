/*
 * Moves a dice object through one round. ActionStart tweens the dice to the start point, shows the
 * alphabet announcement and waits for that scene to be switched off, then messages the controller.
 * ActionStop runs a timed sequence: fold the dice around a new pivot, play the fold-done effect,
 * spin, move to the end point, then ask the controller for the next game or the end scene.
 * newParent is created by the fold and used by the spin and end move, so those steps must run in
 * this order.
 */
using UnityEngine;
using System.Collections;

public class E301C6_Dice : MonoBehaviour
{
  public float rotateTime = 2.0f;

  public Transform startTransform;
  public Transform centerTransform;
  public Transform endTransform;
  public float diceSideLength;

  public GameObject controller;

  public GameObject foldDoneEff;
  public GameObject announceAlphabetScene;

  public AudioSource foldSound;
  public AudioSource foldDoneSound;
  public AudioSource diceMoveSound;

  private GameObject newParent;

  void ActionStart()
  {
    StartCoroutine("ActionStartCoroutine");
  }


  // Dice Move Tween
  IEnumerator ActionStartCoroutine()
  {
    int stepIndex = controller.GetComponent<E301C6_GameController>().StepIndex;

    iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "position", startTransform.position, "time", 1f));

    // On the first step the announcement shows at once while the 1 s move is still running. Later
    // steps wait for the move to finish.
    if(stepIndex != 0)
    {
      yield return new WaitForSeconds(1);
    }

    announceAlphabetScene.SetActive(true);

    // Polls each frame until something else deactivates the announcement scene.
    while(announceAlphabetScene.activeSelf == true)
    {
      yield return null;
    }

    StartMoveComplete();
  }

  void StartMoveComplete()
  {
    controller.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
  }

  void ActionStop()
  {
    StartCoroutine("ActionStopCoroutine");
  }

  IEnumerator ActionStopCoroutine()
  {
    // With a 2 s fold-done clip, the restart happens about 1 + 2.5 + 2 + 1.5 + 1.5 = 8.5 s after
    // ActionStop.
    yield return new WaitForSeconds(1);

    FoldActionStart();

    yield return new WaitForSeconds(2.5f);

    foldDoneEff.SetActive(true);
    foldDoneSound.Play();

    yield return new WaitForSeconds(foldDoneSound.clip.length);
    RotateStart();

    yield return new WaitForSeconds(1.5f);
    EndMoveStart();

    yield return new WaitForSeconds(1.5f);
    RestartGame();
  }

  // Dice Folding Tween
  void FoldActionStart()
  {
    foldSound.Play();
    gameObject.GetComponent<ActorChar>().UniqueAction("Fold", 1);

    // The pivot sits half a side length to the dice's left and forward of its position, so parent
    // tweens swing the dice about that point, e.g. side 2 gives an offset of 1 left and 1 forward.
    newParent = new GameObject();
    newParent.transform.position = gameObject.transform.position + transform.right * -diceSideLength * 0.5f +
                                   transform.forward * diceSideLength * 0.5f;
    // The pivot takes the dice's old parent and rotation before the dice is reparented, so the
    // dice doesn't jump.
    newParent.transform.parent = gameObject.transform.parent;
    newParent.transform.eulerAngles = gameObject.transform.eulerAngles;

    gameObject.transform.parent = newParent.transform;

    iTween.MoveTo(newParent, iTween.Hash("position", centerTransform.position, "easetype", iTween.EaseType.easeOutCubic));
    iTween.RotateTo(newParent, iTween.Hash("islocal", true, "rotation", centerTransform.eulerAngles,
                    "easetype", iTween.EaseType.easeOutCubic));
  }

  void RotateStart()
  {
    // iTween RotateBy treats 1 as a full turn, so the pivot keeps spinning once every rotateTime
    // seconds around its z axis.
    iTween.RotateBy(newParent, iTween.Hash("z", 1f, "time", rotateTime, "looptype",
                    iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
  }

  void EndMoveStart()
  {
    iTween.MoveTo(newParent, iTween.Hash("position", endTransform.position, "easetype", iTween.EaseType.easeOutCubic));
    diceMoveSound.Play();
  }

  void RestartGame()
  {
    E301C6_GameController gameController = controller.GetComponent<E301C6_GameController>();
    int stepIndex = gameController.StepIndex;

    // With three dice, StepIndex 3 plays the end scene and lower values start another game.
    if(stepIndex < gameController.dice.Length)
    {
      controller.SendMessage("GameStart", SendMessageOptions.DontRequireReceiver);
    }
    else
    {
      controller.SendMessage("PlayEndScene", SendMessageOptions.DontRequireReceiver);
    }
  }
}
