/*
 * After a delay, moves obj by a fixed offset, turns this object partway toward a tilt read from
 * the input axes, and swaps which of obj2 and obj3 is active.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class IceCreamMove : MonoBehaviour
{
    public GameObject obj;
    public int time;
    public float smooth;
    public float tiltAngle;
    public GameObject obj2;
    public GameObject obj3;

    public IceCreamMove()
    {
        smooth = 2f;
        tiltAngle = 300f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator ActionStart()
    {
        // time is in whole seconds; everything below runs once, after this wait.
        yield return new WaitForSeconds(this.time);
        this.obj.transform.position = this.obj.transform.position + new Vector3(6.04f, -0.43f, -7.05f);
        float x = Input.GetAxis("Horizontal") * this.tiltAngle;
        float y = 0f;
        Quaternion quaternion = Quaternion.Euler(Input.GetAxis("Vertical") * this.tiltAngle, y, x);
        // This is a single Slerp step, so the object turns only Time.deltaTime × smooth of the
        // way, e.g. 0.02 × 2 = 4 percent.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, quaternion, Time.deltaTime * this.smooth);
        this.obj2.SetActive(true);
        this.obj3.SetActive(false);
    }
}
