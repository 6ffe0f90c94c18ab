/*
 * Any trigger entry reparents childObject under parentObject; the parent setter keeps the child's
 * world position.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class setParent : MonoBehaviour
{
    public GameObject childObject;
    public GameObject parentObject;

    public virtual void OnTriggerEnter(Collider other)
    {
        childObject.gameObject.transform.parent = parentObject.gameObject.transform;
    }
}
