/*
 * Switches the guide line's LineRenderer between a yellow and a red colour. GameController sends
 * SetYellow or SetRed by message to each child of its guide line object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class GuideLine_210C3 : MonoBehaviour
{
    public Color colorYellow = Color.yellow;

    public Color colorRed = Color.red;

    private LineRenderer line;

    public virtual void Start()
    {
        line = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
        SetYellow();
    }

    public virtual void SetYellow()
    {
        line.SetColors(colorYellow, colorYellow);
    }

    public virtual void SetRed()
    {
        line.SetColors(colorRed, colorRed);
    }

    public virtual void Main()
    {
    }
}
