using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ItemController_210C3 : MonoBehaviour
{
    public Transform base_position;

    public Transform end_position;

    public int id;

    public Vector3 uiSize;

    public Vector3 dragSize = new Vector3((float)2, (float)2, (float)2);

    public Vector3 dressSize;

    public float speed = 1f;

    public float myDelay;

    private bool isComplete;

    private bool face_on_top;

    private Vector3 base_size;

    private float yRotateValue;

    private Transform myParent;

    public virtual void Start()
    {
        base_size = ((Component)this).gameObject.transform.localScale;
        myParent = ((Component)this).transform.parent;
    }

    public virtual void Update()
    {
    }

    public virtual void Goto_BasePosition()
    {
        iTween.MoveTo(((Component)this).gameObject, iTween.Hash("position", base_position.position, "time", speed, "delay", myDelay, "easeType", iTween.EaseType.spring, "oncomplete", "MoveComplete", "oncompletetarget", ((Component)this).gameObject));
        iTween.ScaleTo(((Component)this).gameObject, iTween.Hash("scale", uiSize, "time", speed, "delay", myDelay, "easeType", iTween.EaseType.linear));
    }

    public virtual void Goto_DressPosition(float f)
    {
        Set_Complete(true);
        iTween.MoveTo(((Component)this).gameObject, iTween.Hash("z", (object)(((Component)this).transform.position.z + f), "time", (object)(speed * 0.25f), "easeType", (object)iTween.EaseType.linear, "oncomplete", "MoveDressComplete", "oncompletetarget", ((Component)this).gameObject));
        iTween.ScaleTo(((Component)this).gameObject, iTween.Hash("scale", (object)dressSize, "time", (object)(speed * 0.25f), "easeType", (object)iTween.EaseType.linear));
        iTween.RotateTo(((Component)this).gameObject, iTween.Hash("x", (object)25, "y", (object)yRotateValue, "time", (object)(speed * 0.25f), "easeType", (object)iTween.EaseType.linear));
    }

    public virtual void Goto_DressPosition(Vector3 v)
    {
        Set_Complete(true);
        iTween.MoveTo(((Component)this).gameObject, iTween.Hash("position", (object)v, "time", (object)(speed * 0.25f), "easeType", (object)iTween.EaseType.linear, "oncomplete", "MoveDressComplete", "oncompletetarget", ((Component)this).gameObject));
        iTween.ScaleTo(((Component)this).gameObject, iTween.Hash("scale", (object)dressSize, "time", (object)(speed * 0.25f), "easeType", (object)iTween.EaseType.linear));
    }

    public virtual void Goto_EndPosition()
    {
        var complete = Get_isComplete();
        if (!complete || ((UnityEngine.Object)this).name.Equals("dress"))
        {
            iTween.MoveTo(((Component)this).gameObject, iTween.Hash("position", (object)end_position.position, "time", (object)speed, "easeType", (object)iTween.EaseType.spring, "oncomplete", "end", "oncompletetarget", ((Component)this).gameObject));
        }
    }

    public virtual void Goto_Position(Vector3 pos)
    {
        iTween.MoveTo(((Component)this).gameObject, iTween.Hash("position", pos, "time", speed, "easeType", iTween.EaseType.spring, "oncomplete", "MoveComplete", "oncompletetarget", ((Component)this).gameObject));
    }

    public virtual void DisableCollider()
    {
        ((Component)this).gameObject.collider.enabled = false;
    }

    public virtual void ZoomIn()
    {
        var complete = Get_isComplete();
        if (!complete) iTween.ScaleTo(((Component)this).gameObject, new Vector3(base_size.x * 1.3f, base_size.y * 1.3f, base_size.z * 1.3f), 0.25f);
    }

    public virtual void ZoomOut()
    {
        var complete = Get_isComplete();
        if (!complete) iTween.ScaleTo(((Component)this).gameObject, base_size, speed * 0.25f);
    }

    public virtual void MoveComplete()
    {
    }

    public virtual void MoveDressComplete()
    {
    }

    public virtual void RestoreTrasform()
    {
        Set_Complete(false);
        ((Component)this).transform.localEulerAngles = new Vector3((float)0, ((Component)this).transform.localEulerAngles.y, ((Component)this).transform.localEulerAngles.z);
        ((Component)this).transform.localEulerAngles = new Vector3(((Component)this).transform.localEulerAngles.x, (float)180, ((Component)this).transform.localEulerAngles.z);
        ((Component)this).transform.localEulerAngles = new Vector3(((Component)this).transform.localEulerAngles.x, ((Component)this).transform.localEulerAngles.y, (float)0);
        ((Component)this).transform.position = new Vector3(((Component)this).transform.position.x, ((Component)this).transform.position.y, (float)6);
        ((Component)this).transform.parent = myParent;
        ((Component)this).transform.localScale = base_size;
    }

    public virtual void OnDrag()
    {
        ((Component)this).transform.localScale = dragSize;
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

    public virtual void end()
    {
        ((Component)this).gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
