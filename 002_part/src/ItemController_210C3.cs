/*
 * Drives one draggable item with iTween tweens: back to its base position at UI size, onto the
 * dress at dressSize, or to its end position, where it is deactivated. An isComplete flag is set
 * when the item goes onto the dress and cleared by RestoreTrasform. It blocks hover scaling and
 * most end-position moves, and GameController reads it to decide when a stage is finished. Start
 * must run before RestoreTrasform or ZoomOut, so that base_size and myParent are captured.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ItemController_210C3 : MonoBehaviour
{
    public Transform base_position;

    public Transform end_position;

    /// <summary>
    /// Index that GameController uses into laceObject, dressObject and perfumeFeedback, and saves
    /// to PlayerPrefs for lace and dress.
    /// </summary>
    public int id;

    public Vector3 uiSize;

    public Vector3 dragSize = new Vector3(2f, 2f, 2f);

    public Vector3 dressSize;

    public float speed = 1f;

    public float myDelay;

    /// <summary>
    /// True once the item is on the dress. It blocks hover scaling and, unless the item is named
    /// dress, the move to end_position.
    /// </summary>
    private bool isComplete;

    private bool face_on_top;

    /// <summary>
    /// Scale captured in Start, restored by RestoreTrasform and ZoomOut.
    /// </summary>
    private Vector3 base_size;

    private float yRotateValue;

    /// <summary>
    /// The parent captured in Start. RestoreTrasform returns the item here after GameController has
    /// reparented it under pointDress.
    /// </summary>
    private Transform myParent;

    public virtual void Start()
    {
        base_size = gameObject.transform.localScale;
        myParent = transform.parent;
    }

    public virtual void Update()
    {
    }

    public virtual void Goto_BasePosition()
    {
        // Move and scale share speed and myDelay, so they start and finish together.
        iTween.MoveTo(gameObject, iTween.Hash("position", base_position.position, "time", speed, "delay", myDelay, "easeType", iTween.EaseType.spring, "oncomplete", "MoveComplete", "oncompletetarget", gameObject));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", uiSize, "time", speed, "delay", myDelay, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Decoration placement: only z changes, by the offset f. The item takes dressSize and tilts to
    /// 25 degrees around x and yRotateValue around y. The item is marked complete before the tweens
    /// start.
    /// </summary>
    public virtual void Goto_DressPosition(float f)
    {
        Set_Complete(true);
        iTween.MoveTo(gameObject, iTween.Hash("z", transform.position.z + f, "time", speed * 0.25f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveDressComplete", "oncompletetarget", gameObject));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", dressSize, "time", speed * 0.25f, "easeType", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("x", 25, "y", yRotateValue, "time", speed * 0.25f, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Perfume placement: moves to an absolute position without rotating.
    /// </summary>
    public virtual void Goto_DressPosition(Vector3 v)
    {
        Set_Complete(true);
        iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", speed * 0.25f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveDressComplete", "oncompletetarget", gameObject));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", dressSize, "time", speed * 0.25f, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Incomplete items, and the dress item in every case, spring to end_position and are
    /// deactivated by end when the tween finishes. Placed decorations stay where they are.
    /// </summary>
    public virtual void Goto_EndPosition()
    {
        var complete = Get_isComplete();
        if (!complete || name.Equals("dress"))
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", end_position.position, "time", speed, "easeType", iTween.EaseType.spring, "oncomplete", "end", "oncompletetarget", gameObject));
        }
    }

    public virtual void Goto_Position(Vector3 pos)
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", speed, "easeType", iTween.EaseType.spring, "oncomplete", "MoveComplete", "oncompletetarget", gameObject));
    }

    public virtual void DisableCollider()
    {
        gameObject.collider.enabled = false;
    }

    /// <summary>
    /// Hover growth to 1.3 times base_size, skipped for placed items.
    /// </summary>
    public virtual void ZoomIn()
    {
        var complete = Get_isComplete();
        if (!complete) iTween.ScaleTo(gameObject, new Vector3(base_size.x * 1.3f, base_size.y * 1.3f, base_size.z * 1.3f), 0.25f);
    }

    public virtual void ZoomOut()
    {
        var complete = Get_isComplete();
        if (!complete) iTween.ScaleTo(gameObject, base_size, speed * 0.25f);
    }

    public virtual void MoveComplete()
    {
    }

    public virtual void MoveDressComplete()
    {
    }

    /// <summary>
    /// Undoes a placement: clears the complete flag, sets local rotation to (0, 180, 0), moves the
    /// item to world z 6, restores its original parent and resets its starting scale.
    /// </summary>
    public virtual void RestoreTrasform()
    {
        Set_Complete(false);
        transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, transform.localEulerAngles.z);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180f, transform.localEulerAngles.z);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0f);
        transform.position = new Vector3(transform.position.x, transform.position.y, 6f);
        transform.parent = myParent;
        transform.localScale = base_size;
    }

    public virtual void OnDrag()
    {
        transform.localScale = dragSize;
    }

    public virtual bool Get_isComplete()
    {
        return isComplete;
    }

    public virtual bool Get_FaceOnTop()
    {
        return face_on_top;
    }

    public virtual int Get_Id()
    {
        return id;
    }

    public virtual void Set_Complete(bool b)
    {
        isComplete = b;
    }

    public virtual void Set_yRotateValue(float f)
    {
        yRotateValue = f;
    }

    /// <summary>
    /// Called through iTween's oncomplete from Goto_EndPosition.
    /// </summary>
    public virtual void end()
    {
        gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
