/*
 * Schedules its own GameObject's destruction at Start, destroyTime seconds later (five by
 * default); changing destroyTime afterwards has no effect.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class destroyThisTimed : MonoBehaviour
{
    public float destroyTime;

    public destroyThisTimed()
    {
        destroyTime = 5;
    }

    public virtual void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    public virtual void Update()
    {
    }
}
