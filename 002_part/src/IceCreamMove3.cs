/*
 * Waits time seconds, then puts obj at a fixed absolute position, turns this object one Slerp step
 * toward a tilt read from the input axes, and switches obj2 on and obj3 off.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class IceCreamMove3 : MonoBehaviour
{
    public GameObject obj;
    public int time;
    public float smooth;
    public float tiltAngle;
    public GameObject obj2;
    public GameObject obj3;

    public IceCreamMove3()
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
        yield return new WaitForSeconds(this.time);
        this.obj.transform.position = new Vector3(6.364948f, 0.02f, -3.913502f);
        float x = Input.GetAxis("Horizontal") * this.tiltAngle;
        float y = 0f;
        Quaternion quaternion = Quaternion.Euler(Input.GetAxis("Vertical") * this.tiltAngle, y, x);
        // The Slerp fraction is Time.deltaTime × smooth from the frame the wait ends, about 0.04
        // at 50 frames per second.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, quaternion, Time.deltaTime * this.smooth);
        this.obj2.SetActive(true);
        this.obj3.SetActive(false);
    }
}
