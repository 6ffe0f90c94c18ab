/*
 * Trigger entry is handled with an empty body, so touching this collider changes nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class setFollowCollider : MonoBehaviour
{
    public GameObject targetObject;

    public virtual void OnTriggerEnter(Collider other)
    {
    }
}
