/*
 * After time seconds, places obj at a fixed absolute position, turns this object partway toward a
 * tilt read from the input axes, and activates obj2 while deactivating obj3.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class IceCreamMove2 : MonoBehaviour
{
    public GameObject obj;
    public int time;
    public float smooth;
    public float tiltAngle;
    public GameObject obj2;
    public GameObject obj3;

    public IceCreamMove2()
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
        this.obj.transform.position = new Vector3(6.364948f, -0.04f, -3.913502f);
        float x = Input.GetAxis("Horizontal") * this.tiltAngle;
        float y = 0f;
        // Axis values in -1..1 times tiltAngle 300 give up to 300 degrees of pitch and roll, with
        // yaw always zero.
        Quaternion quaternion = Quaternion.Euler(Input.GetAxis("Vertical") * this.tiltAngle, y, x);
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, quaternion, Time.deltaTime * this.smooth);
        this.obj2.SetActive(true);
        this.obj3.SetActive(false);
    }
}
