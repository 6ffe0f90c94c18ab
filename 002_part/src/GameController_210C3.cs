/*
 * Runs a staged dress-up sequence. Each stage plays a question sound, shows a guide hand and a
 * question, and sends its items to their base positions. HitObject records the touched object and
 * ActionObject judges it on release. stageCount counts the stages started, so the current stage's
 * array index is stageCount - 1, and every per-stage array is read from it. Lace, dress, perfume
 * and check-button drops have fixed outcomes. Other items are judged against two guide lines and a
 * centre point; accepted ones are parented under pointDress at a depth from BoganPosition. After
 * the last stage, End keeps weMakeDaisyDress across scene loads and shows the end object.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Array = System.Array;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class GameController_210C3 : MonoBehaviour
{
    public Touch_Controller_Multi touchController;

    public float distance = 0.3f;

    public GameObject[] stage;

    public GameObject[] feedback;

    public GameObject[] dressObject;

    public GameObject[] laceObject;

    public GameObject weMakeDaisyDress;

    public GameObject daisyDress;

    public Transform pointDress;

    public GameObject daisyBefore;

    public GameObject effectDress;

    public GameObject[] question;

    public GameObject backPlane;

    public Transform[] line01;

    public Transform[] line02;

    public Transform centerPoint;

    public GameObject checkButton;

    public Transform[] wearPerfumePosition;

    public GameObject[] perfumeFeedback;

    public GameObject[] perfumeEffect;

    public GameObject completePerfume;

    public Transform cameraCenterPosition;

    public Transform guideLine;

    public GameObject[] guideHand;

    public GameObject soundQuestionStart;

    public GameObject soundPerfume;

    public GameObject soundFail;

    public GameObject[] soundSuccessDeco;

    public GameObject end;

    /// <summary>
    /// Number of stages started so far. NextStage increments it after showing a stage, so
    /// stage[stageCount - 1] is the current stage, and 0 means no stage has started yet.
    /// </summary>
    private int stageCount;

    /// <summary>
    /// The object currently held. Update calls drag only while this is set, and ActionObject clears
    /// it after judging the drop.
    /// </summary>
    private GameObject hitObject;

    /// <summary>
    /// Tuning values for BoganPosition: the height span, the horizontal half-width and the z
    /// offsets blended for placed items. Fields given no value stay 0.
    /// </summary>
    private float _UP_Y_POSITION = 0.6f;

    private float _H_X_POSITION = 0.2f;

    private float _DOWN_Y_POSITION;

    private float _UP_Z_POSITION = 0.68f;

    private float _DOWN_Z_POSITION = 0.28f;

    private float _RIGHT_Z_POSITION = 0.1f;

    private float _CENTER_Z_POSITION;

    /// <summary>
    /// Set by CameraMovement and cleared by CameraSizeAnimation once the orthographic size reaches
    /// its limit.
    /// </summary>
    private bool cameraMoveAni;

    /// <summary>
    /// Either "zoomin" or "zoomout". ResultProcess sets it, CameraMovement reads it a second later,
    /// and CameraSizeAnimation reads it every frame.
    /// </summary>
    private string cameraAniString;

    private float cameraAniSpeed = 1.1f;

    /// <summary>
    /// The perfume item remembered by ResultProcess, so that WearPerfume can animate it later.
    /// </summary>
    private GameObject perfume;

    /// <summary>
    /// The first stage starts one second after load, through the same NextStage path that later
    /// stages use.
    /// </summary>
    public virtual void Start()
    {
        touchController.transform.gameObject.SetActive(false);
        Invoke("NextStage", 1f);
    }

    public virtual void Update()
    {
        // Runs the orthographic size change in step with the one-second tweens that CameraMovement
        // starts.
        if (cameraMoveAni) CameraSizeAnimation(cameraAniString);
        // Only the four decoration names recolour the guide line while held; any other held object
        // is ignored here.
        if (hitObject)
        {
            var itemName = hitObject.gameObject.name.ToString();
            switch (itemName)
            {
                case "jewel":
                case "plume":
                case "sticker":
                case "flower":
                    {
                        drag();
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Records the touched object. An item already placed on the dress is put back to its unplaced
    /// state by RestoreTrasform, but only when its name equals the current stage object's name. Any
    /// object other than check_Button must carry ItemController_210C3.
    /// </summary>
    public virtual void HitObject(Transform t)
    {
        hitObject = t.transform.gameObject;
        if (!t.name.Equals("check_Button"))
        {
            var complete = t.gameObject.GetComponent<ItemController_210C3>().Get_isComplete();
            if (complete)
            {
                var isCurrentStage = t.name.Equals(stage[this.stageCount - 1].gameObject.name);
                if (isCurrentStage) t.SendMessage("RestoreTrasform");
            }
        }
    }

    /// <summary>
    /// Judges the released object, then clears hitObject so that Update stops calling drag, and
    /// resets the guide line to yellow.
    /// </summary>
    public virtual void ActionObject(Transform t)
    {
        hitObject = t.transform.gameObject;
        ResultProcess(hitObject);
        hitObject = null;
        GuideLineChangeColor("yellow");
    }

    /// <summary>
    /// Shows the next stage and sends its items to their base positions. Once every stage has been
    /// shown, it calls End instead. Example: with stage.Length 5, the sixth call finds stageCount
    /// 5, which is not below 5, and ends.
    /// </summary>
    public virtual void NextStage()
    {
        touchController.transform.gameObject.SetActive(false);
        if (this.stageCount < stage.Length)
        {
            soundQuestionStart.SetActive(true);
            stage[this.stageCount].BroadcastMessage("Goto_BasePosition", SendMessageOptions.DontRequireReceiver);
            guideHand[this.stageCount].SetActive(true);
            // Post-increment: question uses the old index, and after this line stageCount counts
            // this stage.
            question[this.stageCount++].SetActive(true);
        }
        else
        {
            End();
        }
    }

    /// <summary>
    /// Live preview of ResultProcess's decoration test. The guide line turns red where a drop would
    /// be accepted and yellow where it would be rejected.
    /// </summary>
    public virtual void drag()
    {
        var intersect = false;
        // The item must lie within line01's vertical span, with line01[0] as the upper end and
        // line01[1] as the lower end. Otherwise control falls through to yellow at the end.
        var startY = line01[0].position.y; var isStartBelow = startY < hitObject.gameObject.transform.position.y;
        if (!isStartBelow)
        {
            var endY = line01[1].position.y; var isEndAbove = endY > hitObject.gameObject.transform.position.y;
            if (!isEndAbove)
            {
                var startX = line01[0].position.x; var isStartRight = startX > hitObject.gameObject.transform.position.x;
                // If the item is also inside line01's horizontal span, it is inside the line's
                // bounding box and counts as accepted.
                if (!isStartRight)
                {
                    var endX = line01[1].position.x; var isEndLeft = endX < hitObject.gameObject.transform.position.x;
                    if (!isEndLeft)
                    {
                        GuideLineChangeColor("red");
                        return;
                    }
                }
                intersect = false;
                var a = new Vector2(line01[0].position.x, line01[0].position.y);
                var b = new Vector2(line01[1].position.x, line01[1].position.y);
                var c = new Vector2(hitObject.gameObject.transform.position.x, hitObject.gameObject.transform.position.y);
                var d = new Vector2(centerPoint.position.x, centerPoint.position.y);
                // Outside that box horizontally, the segment from the item to centerPoint is
                // tested. GetIntersectPoint returns false when this segment crosses line01, which
                // means rejection.
                intersect = GetIntersectPoint(a, b, c, d);
                if (!intersect)
                {
                    GuideLineChangeColor("yellow");
                    return;
                }
                a = new Vector2(line02[0].position.x, line02[0].position.y);
                b = new Vector2(line02[1].position.x, line02[1].position.y);
                // Crossing neither line01 nor line02 is accepted (red); crossing line02 is
                // rejected (yellow).
                intersect = GetIntersectPoint(a, b, c, d);
                if (intersect)
                    GuideLineChangeColor("red");
                else
                    GuideLineChangeColor("yellow");
                return;
            }
        }
        GuideLineChangeColor("yellow");
    }

    /// <summary>
    /// Recolours every child of guideLine by message. Nothing happens before the third stage or
    /// while the guide line is hidden, and strings other than "yellow" and "red" change nothing.
    /// </summary>
    public virtual void GuideLineChangeColor(string s)
    {
        if (guideLine.gameObject.active && this.stageCount > 2)
        {
            IEnumerator children;
            for (children = UnityRuntimeServices.GetEnumerator(guideLine.transform); children.MoveNext();)
            {
                Transform child = (Transform)children.Current;
                var color = s.ToString();
                var isYellow = color.Equals("yellow");
                if (isYellow)
                {
                    child.SendMessage("SetYellow");
                    UnityRuntimeServices.Update(children, child);
                    continue;
                }
                var isRed = color.Equals("red");
                if (isRed)
                {
                    child.SendMessage("SetRed");
                    UnityRuntimeServices.Update(children, child);
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Handles a released object by its name. Lace and dress are always accepted and their ids are
    /// saved to PlayerPrefs. Perfume is moved to the camera centre. check_Button closes the stage.
    /// Any other name is a decoration, judged against the guide lines.
    /// </summary>
    public virtual void ResultProcess(GameObject target)
    {
        var itemName = target.name.ToString();
        if (itemName.Equals("lace"))
        {
            // The index stageCount - 2 means this branch needs stageCount of at least 2; at stage
            // 2 it plays soundSuccessDeco[0].
            soundSuccessDeco[this.stageCount - 2].SetActive(true);
            feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);
            // Out sends the rest of this stage's items away before the chosen lace is shown on the
            // figure.
            Out();
            laceObject[target.gameObject.GetComponent<ItemController_210C3>().Get_Id()].SetActive(true);
            PlayerPrefs.SetInt("lace_210C3", target.gameObject.GetComponent<ItemController_210C3>().Get_Id());
            Invoke("NextStage", 1f);
        }
        else if (itemName.Equals("dress"))
        {
            feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);
            Out();
            effectDress.SetActive(true);
            daisyBefore.SetActive(false);
            daisyDress.SetActive(true);
            dressObject[target.gameObject.GetComponent<ItemController_210C3>().Get_Id()].SetActive(true);
            PlayerPrefs.SetInt("dress_210C3", target.gameObject.GetComponent<ItemController_210C3>().Get_Id());
            this.cameraAniString = "zoomin";
            // This branch does not call NextStage itself. CameraMovement zooms in one second later
            // and schedules NextStage one second after that.
            Invoke("CameraMovement", 1f);
        }
        else if (itemName.Equals("perfume"))
        {
            feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);
            perfumeFeedback[target.gameObject.GetComponent<ItemController_210C3>().Get_Id()].SetActive(true);
            // This branch does not advance the stage. The item is tweened to cameraCenterPosition
            // and shrunk to half scale.
            target.SendMessage("Goto_DressPosition", cameraCenterPosition.position);
            perfume = target.gameObject;
            iTween.ScaleTo(perfume, new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
            Out();
        }
        else if (itemName.Equals("check_Button"))
        {
            // Out runs before NextStage so that the current stage's items leave while stageCount
            // still points at that stage.
            Out();
            NextStage();
        }
        else
        {
            // Same region test as drag. Inside line01's bounding box is a success. Within the
            // vertical span but outside horizontally, the item succeeds only if its segment to
            // centerPoint crosses neither line01 nor line02. Anything outside the vertical span
            // fails.
            var intersect = false;
            var startY = line01[0].position.y; var isStartBelow = startY < target.gameObject.transform.position.y;
            var endY = line01[1].position.y; var isEndAbove = endY > target.gameObject.transform.position.y;
            if (!isStartBelow && !isEndAbove)
            {
                var startX = line01[0].position.x; var isStartRight = startX > target.gameObject.transform.position.x;
                var endX = line01[1].position.x; var isEndLeft = endX < target.gameObject.transform.position.x;
                if (!isStartRight && !isEndLeft)
                {
                    SuccessItem(target);
                }
                else
                {
                    intersect = false;
                    var a = new Vector2(line01[0].position.x, line01[0].position.y);
                    var b = new Vector2(line01[1].position.x, line01[1].position.y);
                    var c = new Vector2(target.gameObject.transform.position.x, target.gameObject.transform.position.y);
                    var d = new Vector2(centerPoint.position.x, centerPoint.position.y);
                    intersect = GetIntersectPoint(a, b, c, d);
                    if (!intersect)
                    {
                        FailItem(target);
                        return;
                    }
                    a = new Vector2(line02[0].position.x, line02[0].position.y);
                    b = new Vector2(line02[1].position.x, line02[1].position.y);
                    intersect = GetIntersectPoint(a, b, c, d);
                    if (intersect)
                        SuccessItem(target);
                    else
                        FailItem(target);
                }
            }
            else
            {
                FailItem(target);
            }
        }
        // Checked after the branches, so the action that brings stageCount to 6 also zooms out.
        // For example, if a sixth stage exists, pressing check_Button at stage 5 runs NextStage,
        // which raises stageCount to 6, and the camera zooms out a second later.
        if (this.stageCount == 6)
        {
            this.cameraAniString = "zoomout";
            Invoke("CameraMovement", 1f);
        }
    }

    public virtual void End()
    {
        // Keeps weMakeDaisyDress alive through later scene loads before the end object is shown.
        UnityEngine.Object.DontDestroyOnLoad(weMakeDaisyDress.gameObject);
        end.SetActive(true);
    }

    /// <summary>
    /// Changes the orthographic size by cameraAniSpeed units per second, clamps it at 1 for zoom in
    /// or 2.1 for zoom out, and then stops the animation. Going from 2.1 to 1 at 1.1 units per
    /// second takes one second, matching CameraMovement's tweens.
    /// </summary>
    public virtual void CameraSizeAnimation(string s)
    {
        var mode = s.ToString();
        if (mode.Equals("zoomin"))
        {
            Camera.mainCamera.orthographicSize = Camera.mainCamera.orthographicSize - cameraAniSpeed * Time.deltaTime;
            if (Camera.mainCamera.orthographicSize <= 1f)
            {
                this.cameraMoveAni = false;
                Camera.mainCamera.orthographicSize = 1f;
            }
            return;
        }
        var isZoomOut = mode.Equals("zoomout");
        if (isZoomOut)
        {
            Camera.mainCamera.orthographicSize = Camera.mainCamera.orthographicSize + cameraAniSpeed * Time.deltaTime;
            if (Camera.mainCamera.orthographicSize >= 2.1f)
            {
                this.cameraMoveAni = false;
                Camera.mainCamera.orthographicSize = 2.1f;
            }
        }
    }

    /// <summary>
    /// Closes the current stage. Its items lose their colliders and head for their end positions,
    /// the check button hides, and items already placed under pointDress lose their colliders too.
    /// </summary>
    public virtual void Out()
    {
        stage[this.stageCount - 1].BroadcastMessage("DisableCollider", SendMessageOptions.DontRequireReceiver);
        stage[this.stageCount - 1].BroadcastMessage("Goto_EndPosition", SendMessageOptions.DontRequireReceiver);
        checkButton.SetActive(false);
        var childCount = pointDress.childCount; var hasChildren = childCount != 0;
        if (hasChildren)
        {
            IEnumerator children;
            for (children = UnityRuntimeServices.GetEnumerator(pointDress.transform); children.MoveNext();)
            {
                Transform child = (Transform)children.Current;
                child.collider.enabled = false;
                UnityRuntimeServices.Update(children, child);
                continue;
            }
        }
        // The guide line is left visible only while stageCount is between 2 and 4, and hidden
        // otherwise.
        var fromSecondStage = this.stageCount >= 2;
        if (fromSecondStage)
        {
            var untilFourthStage = this.stageCount <= 4;
            if (untilFourthStage)
            {
                guideLine.gameObject.SetActive(true);
                return;
            }
        }
        guideLine.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the size animation in Update and tweens the camera and the background plane over one
    /// second. Zoom in also schedules NextStage; zoom out does not.
    /// </summary>
    public virtual void CameraMovement()
    {
        cameraMoveAni = true;
        var mode = cameraAniString.ToString();
        if (mode.Equals("zoomin"))
        {
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", 0.5f, "y", -0.1f, "time", 1f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(backPlane.gameObject, iTween.Hash("position", new Vector3(2f, -0.1f, 6.5f), "time", 1f, "easeType", iTween.EaseType.linear));
            iTween.ScaleTo(backPlane.gameObject, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1f, "easeType", iTween.EaseType.linear));
            Invoke("NextStage", 1f);
            return;
        }
        var isZoomOut = mode.Equals("zoomout");
        if (isZoomOut)
        {
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", 0.77f, "y", 0.18f, "time", 1f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(backPlane.gameObject, iTween.Hash("position", new Vector3(3.32f, 0.17f, 6.5f), "time", 1f, "easeType", iTween.EaseType.linear));
            iTween.ScaleTo(backPlane.gameObject, iTween.Hash("scale", new Vector3(4.3f, 4.3f, 4.3f), "time", 1f, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Coroutine. After a one-second wait, it moves the remembered perfume through
    /// wearPerfumePosition 0, 1 and 2, tilting it to -10, 10 and then 0 degrees around z, with one
    /// effect per step; then it hides the perfume and calls End. perfume must already be set by
    /// ResultProcess, and both arrays need at least three entries.
    /// </summary>
    public virtual IEnumerator WearPerfume()
    {
        yield return new WaitForSeconds(1f);
        completePerfume.SetActive(true);
        perfume.SetActive(true);
        iTween.MoveTo(perfume.transform.gameObject, iTween.Hash("position", wearPerfumePosition[0].transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear));
        iTween.RotateTo(perfume.transform.gameObject, iTween.Hash("z", -10, "time", 0.3f, "easeType", iTween.EaseType.linear));
        perfumeEffect[0].SetActive(true);
        soundPerfume.SetActive(true);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(perfume.transform.gameObject, iTween.Hash("position", wearPerfumePosition[1].transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear));
        iTween.RotateTo(perfume.transform.gameObject, iTween.Hash("z", 10, "time", 0.3f, "easeType", iTween.EaseType.linear));
        perfumeEffect[1].SetActive(true);
        soundPerfume.SetActive(true);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(perfume.transform.gameObject, iTween.Hash("position", wearPerfumePosition[2].transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear));
        iTween.RotateTo(perfume.transform.gameObject, iTween.Hash("z", 0, "time", 0.3f, "easeType", iTween.EaseType.linear));
        perfumeEffect[2].SetActive(true);
        soundPerfume.SetActive(true);
        yield return new WaitForSeconds(1f);
        perfume.SetActive(false);
        End();
    }

    public virtual void DisableBackPlane()
    {
        backPlane.SetActive(false);
    }

    /// <summary>
    /// Returns false when segment AP1-AP2 crosses segment BP1-BP2, and true when they do not cross
    /// or are parallel; callers read true as "no crossing". dbb is the cross product of the two
    /// directions, and dt1 and dt2 are the crossing's positions along each segment as fractions
    /// from 0 to 1.
    /// </summary>
    public virtual bool GetIntersectPoint(Vector2 AP1, Vector2 AP2, Vector2 BP1, Vector2 BP2)
    {
        bool result;
        double dt1;
        double dt2;
        double dbb = (BP2.y - BP1.y) * (AP2.x - AP1.x) - (BP2.x - BP1.x) * (AP2.y - AP1.y);
        bool isParallel = dbb == 0;
        if (isParallel)
        {
            result = true;
        }
        else
        {
            double dta = (BP2.x - BP1.x) * (AP1.y - BP1.y) - (BP2.y - BP1.y) * (AP1.x - BP1.x);
            double dtb = (AP2.x - AP1.x) * (AP1.y - BP1.y) - (AP2.y - AP1.y) * (AP1.x - BP1.x);
            dt1 = dta / dbb;
            dt2 = dtb / dbb;
            // Worked example: AP (0,0)-(2,0) and BP (1,-1)-(1,1) give dbb 4, dta 2 and dtb 2, so
            // dt1 = dt2 = 0.5. Both lie inside 0..1, so the result is false. Inside that range the
            // result is true only when dta and dtb are both 0, meaning the crossing is at AP1 and
            // BP1 together.
            result = !(dt1 < 0f || dt1 > 1f || dt2 < 0f || !(dt2 <= 1f)) ? ((dta == 0) && (dtb == 0) ? true : false) : true;
        }
        return result;
    }

    /// <summary>
    /// Accepts a decoration: plays the stage's success sound, parents the item to pointDress and
    /// sends it onto the dress. When every child of the current stage is marked complete, the stage
    /// advances at once; otherwise the check button stays visible.
    /// </summary>
    public virtual void SuccessItem(GameObject target)
    {
        soundSuccessDeco[this.stageCount - 2].SetActive(true);
        feedback[UnityEngine.Random.Range(0, feedback.Length)].SetActive(true);
        target.transform.parent = pointDress.transform;
        // BoganPosition runs before the message is sent, so the item's yRotateValue is already
        // stored when Goto_DressPosition rotates it.
        target.SendMessage("Goto_DressPosition", BoganPosition(target));
        if (!checkButton.active) checkButton.SetActive(true);
        bool checkResult = true;
        IEnumerator dragItems;
        // Every child of the stage must have ItemController_210C3. The first incomplete child
        // stops the scan.
        for (dragItems = UnityRuntimeServices.GetEnumerator(stage[this.stageCount - 1].transform); dragItems.MoveNext();)
        {
            Transform dragItem = (Transform)dragItems.Current;
            var incomplete = !dragItem.gameObject.GetComponent<ItemController_210C3>().Get_isComplete();
            if (incomplete)
            {
                checkResult = false;
                break;
            }
        }
        if (checkResult)
        {
            checkButton.SetActive(false);
            NextStage();
        }
    }

    /// <summary>
    /// Rejects a drop: plays the fail sound and tweens the item back to its base position.
    /// </summary>
    public virtual void FailItem(GameObject target)
    {
        soundFail.SetActive(true);
        target.gameObject.GetComponent<ItemController_210C3>().Goto_BasePosition();
    }

    /// <summary>
    /// Returns the z offset for a placed item and stores its y rotation. Height (y + 0.5) / 0.6
    /// maps onto z 0.28..0.68. Distance |x| / 0.2 maps onto rotation 0..40 and z 0..0.1, and
    /// Mathf.Lerp clamps both fractions to 0..1. Example: x 0.1 and y -0.2 give fractions of 0.5
    /// each, a rotation of -20 because x is right of 0, and a result of 0.48 + 0.05 = 0.53.
    /// </summary>
    public virtual float BoganPosition(GameObject target)
    {
        var targetY = target.gameObject.transform.position.y;
        var shiftedY = targetY + 0.5f;
        var heightPercent = shiftedY / _UP_Y_POSITION;
        var targetX = target.gameObject.transform.position.x;
        var distanceCenterY = Mathf.Abs(targetX);
        var distanceCenterYPercent = distanceCenterY / _H_X_POSITION;
        var yRotateValue = Mathf.Lerp(0f, 40f, distanceCenterYPercent);
        var positionX = target.gameObject.transform.position.x; var isLeft = positionX <= 0;
        if (!isLeft) yRotateValue *= -1;
        target.gameObject.GetComponent<ItemController_210C3>().Set_yRotateValue(yRotateValue);
        var heightZ = Mathf.Lerp(_DOWN_Z_POSITION, _UP_Z_POSITION, heightPercent);
        var sideZ = Mathf.Lerp(_CENTER_Z_POSITION, _RIGHT_Z_POSITION, distanceCenterYPercent);
        return heightZ + sideZ;
    }

    public virtual void Main()
    {
    }
}
