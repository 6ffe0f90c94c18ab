/*
 * Keeps the camera distance units behind target at a damped height and aims it at target, in
 * LateUpdate so target has already moved this frame.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[AddComponentMenu("Camera-Control/Smooth Follow"), Serializable]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    public float lookAtAngle;

    public SmoothFollow()
    {
        distance = 2.75f;
        height = 2.5f;
        heightDamping = 2f;
    }

    public virtual void LateUpdate()
    {
        if (!target)
        {
            return;
        }
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + this.height;
        // The angle starts from lookAtAngle, which is never updated, and not from the camera; with
        // rotationDamping at its default 0, the lerp returns lookAtAngle unchanged.
        float currentRotationAngle = this.lookAtAngle;
        float currentHeight = this.transform.position.y;
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
        this.transform.position = target.position;
        // At angle 0 and distance 2.75, this puts the camera 2.75 units along -z from target.
        this.transform.position = this.transform.position - (Quaternion.Euler(0f, currentRotationAngle, 0f) * Vector3.forward) * this.distance;
        Vector3 position = this.transform.position;
        position.y = currentHeight;
        this.transform.position = position;
        this.transform.LookAt(target);
    }
}
