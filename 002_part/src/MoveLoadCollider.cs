/*
 * On any trigger entry, drops this collider 100 units down and flags targetObject's
 * MoveLoadController to move its trailing road piece ahead on its next Update.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MoveLoadCollider : MonoBehaviour
{
    public GameObject targetObject;

    public virtual void Awake()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Vector3 position = gameObject.transform.position;
        position.y = gameObject.transform.position.y - 100;
        gameObject.transform.position = position;
        targetObject.gameObject.GetComponent<MoveLoadController>().setupLoadPosBoolean = true;
    }
}
