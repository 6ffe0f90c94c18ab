/*
 * Runs a stepping-stone crossing game. A tap is raycast from the camera, and the stone it hits is
 * accepted only if that stone lists the current stone, has a different type, and matches one of
 * the manager's first two pattern entries. On acceptance the dog jumps there, and effects and a
 * type dialog follow. FinishedJump continues after each landing: it chains automatic jumps, ends
 * the tutorial at ss31 by pulling the camera back, or ends the game at ssEnd. Touch is gated by a
 * flag, and a timer reset on taps and on enabling touch shows a wait dialog after 10 idle seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s201C2_GameMng : MonoBehaviour {
 private bool isTouchBoolean;

 private float waitCheckTimer = 0.0f;
 private float waitCheckDropTimer = 0.0f;
 private readonly float _WAITTIME = 10.0f;
 private readonly float _WAITDROPTIME = 4.0f;

 private RaycastHit hit;
 private GameObject hitGameObj;
 private Ray ray;
 private GameObject[] tmpChildFigure;

 private GameObject nowFigure;
 public Camera targetCamera;
 public GameObject OuterCamera;
 public GameObject babyDog;
 public GameObject SteppingStoneManager;
 public GameObject startFigure;
 public GameObject oldFigure;

 public bool isTutorialMode;

 public GameObject WhereToGoDialog;
 public GameObject dialogFail;
 public GameObject dialogWait;
 public GameObject finishSE;
 public GameObject[] figure_Type_Dialog;
 public GameObject uiEffecter;
 public void Start() {
  isTutorialMode = true;
  nowFigure = null;
  oldFigure = null;
  DisableTouch();
 }

 public void Update() {
  // A new listener coroutine starts every frame, but it only acts in a frame with a mouse press
  // while touch is enabled.
  StartCoroutine(Touch_Listener());
  if(isTouch() && isOverChkTime()) {
   // Resetting the timer here makes the wait dialog come back every 10 s for as long as the player
   // stays idle.
   dialogWait.SetActive(true);
   setChkTimer();
  }
 }

 public IEnumerator Touch_Listener() {
  bool isSuccess = false;

  if (Input.GetMouseButtonDown(0) && isTouch()) {
   setChkTimer();
   ray = targetCamera.ScreenPointToRay (Input.mousePosition);
   Vector3 tmpPos;

   if (Physics.Raycast (ray, out hit, 100)) {
    if (Time.timeScale == 0) yield break;

    hitGameObj = hit.transform.gameObject;

    // Taps on the river itself, or on the stone already occupied, are ignored without any
    // feedback.
    if(hitGameObj.name != "DLA_ob_christmas_frozenriver_load" && nowFigure.gameObject.name != hitGameObj.name) {
      Debug.Log(hitGameObj.name);
      tmpChildFigure = hitGameObj.GetComponent<s201C2_SteppingStoneObject>().ableToJumpFigure;
      if(tmpChildFigure != null) {
        isSuccess = false;
        GameObject[] figures = tmpChildFigure;
        // A jump is accepted only when the hit stone lists the current stone, the two types
        // differ, and the hit type equals pattern entry 0 or 1. For example, with pattern 3 and 5,
        // a hit of type 5 passes.
        for(int i = 0; i < figures.Length; i++)
         if(figures[i].name == nowFigure.name && nowFigure.gameObject.GetComponent<s201C2_SteppingStoneObject>().myType != hitGameObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().myType)
          if(SteppingStoneManager.gameObject.GetComponent<s201C2_SteppingStoneMng>().patternFigureINT[0] == hitGameObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().myType
            || SteppingStoneManager.gameObject.GetComponent<s201C2_SteppingStoneMng>().patternFigureINT[1] == hitGameObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().myType
          ) {
            tmpPos = (hitGameObj.transform.position);
            tmpPos.y = -0.18f;


            StartCoroutine(babyDog.GetComponent<s201C2_Jump>().playJump(hitGameObj.transform, tmpPos, true));
            nowFigure = hitGameObj;
            isSuccess = true;

            hitGameObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().SuccessStone();
            uiEffecter.SendMessage("NextEffect");
            // The dialog is chosen by the stone's type, so figure_Type_Dialog needs an entry for
            // every type in use.
            yield return new WaitForSeconds(0.5f);
            figure_Type_Dialog[hitGameObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().myType].SetActive(true);
          }
      }
      // Any other outcome, including a stone with no neighbour list, shakes the stone and shows
      // the fail dialog.
      if(!isSuccess) {
        hitGameObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().ShakeStone();
        dialogFail.SetActive(true);
      }
    }
   }
  }
 }

 public GameObject GetNowFigure() {
  return nowFigure;
 }


 public IEnumerator TutorialAutoJump() {

  yield return new WaitForSeconds(1);


       Vector3 tmpPos;
   tmpPos = startFigure.gameObject.transform.position;
   tmpPos.y = -0.18f;

   nowFigure = startFigure.gameObject;
       StartCoroutine(babyDog.GetComponent<s201C2_Jump>().playJump(startFigure.gameObject.transform, tmpPos, true));

 }

 // 터치활성화
 public void EnableTouch() {
  setChkTimer();
  isTouchBoolean = true;
 }
 
 // 터치비활성화
 public void DisableTouch() {
  isTouchBoolean = false;
 }

 public bool isTouch() {
  return isTouchBoolean;
 }

 // wait drop Timer 활성화
 public void setChkTimer() {
  waitCheckTimer = Time.time;
 }


 public bool isOverChkTime() {
  // Counts as idle only when a timer was set and 10 s have passed. With a tap at 3.0 s, Time.time
  // 13.5 gives 10.5, so it returns true.
  if(Time.time - waitCheckTimer < _WAITTIME || waitCheckTimer <= 0) return false;
  else return true;
 }

 public IEnumerator FinishedJump() {
  yield return new WaitForSeconds(0.5f);
 
  // A stone marked for auto jump sends the dog on without input. This path then falls through, so
  // if the new target is ssEnd, ending runs at once.
  if(nowFigure.gameObject.GetComponent<s201C2_SteppingStoneObject>().IsAutoJump()) {
   // 자동 진행
   GameObject tmpObj = nowFigure.gameObject.GetComponent<s201C2_SteppingStoneObject>().GetAutoJumpObject();
   Vector3 tmpPosition;
   tmpPosition = tmpObj.gameObject.transform.position;

   if(tmpObj.name == "ssEnd") {
    uiEffecter.SendMessage("DisableEffect");
    finishSE.gameObject.SetActive(true);
    tmpPosition.y = 0;
   }
   else tmpPosition.y = -0.18f;

   nowFigure = tmpObj.gameObject;
       StartCoroutine(babyDog.GetComponent<s201C2_Jump>().playJump(tmpObj.gameObject.transform, tmpPosition, true));
  }
  else if(isTutorialMode && nowFigure.name == "ss31") {
   isTutorialMode = false;
   WhereToGoDialog.SetActive(true);
   uiEffecter.SendMessage("StartEffect");
   // 카메라를 뒤로 움직인다.
   DisableTouch();
   Vector3 targetPos = new Vector3(-0.58f, 4.4f, -6);

    iTween.MoveTo(OuterCamera.gameObject,iTween.Hash("position",targetPos, "time",0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "CameraMoveFinished", "oncompletetarget", gameObject));
    yield break;
  }

  if(!isTutorialMode) EnableTouch();

  // Reaching ssEnd asks the stone manager for its finishing dialog and locks touch.
  if(nowFigure.name == "ssEnd") {
   ending();
   DisableTouch();
  }
 }

 public void CameraMoveFinished() {
  EnableTouch();
 }

 public bool GetTutorialMode() {
  return isTutorialMode;
 }

 public void ending() {
  SteppingStoneManager.SendMessage("FinishedDialog");
 }
}
