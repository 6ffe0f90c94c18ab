/*
 * Leapfrogs two road pieces: when setupLoadPosBoolean is set, the piece with the smaller x is
 * placed LOAD_PREFABS_WIDTH ahead of the other, then the flag is cleared so each request moves one
 * piece once.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MoveLoadController : MonoBehaviour
{
    public GameObject[] arrLoadObjects;
    private float LOAD_PREFABS_WIDTH;
    public bool setupLoadPosBoolean;

    public MoveLoadController()
    {
        LOAD_PREFABS_WIDTH = 32.05f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (setupLoadPosBoolean)
            setupLoadPosition();
    }

    public virtual void setupLoadPosition()
    {
        // Needs at least two entries; with piece 0 at x 0 and piece 1 at 32.05, piece 0 moves to
        // 64.1.
        if (arrLoadObjects[0].gameObject.transform.position.x > arrLoadObjects[1].gameObject.transform.position.x)
        {
            Vector3 position = arrLoadObjects[1].gameObject.transform.position;
            position.x = arrLoadObjects[0].gameObject.transform.position.x + LOAD_PREFABS_WIDTH;
            arrLoadObjects[1].gameObject.transform.position = position;
        }
        else
        {
            Vector3 position = arrLoadObjects[0].gameObject.transform.position;
            position.x = arrLoadObjects[1].gameObject.transform.position.x + LOAD_PREFABS_WIDTH;
            arrLoadObjects[0].gameObject.transform.position = position;
        }
        setupLoadPosBoolean = false;
    }
}
