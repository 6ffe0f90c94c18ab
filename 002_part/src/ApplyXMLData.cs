/*
 * At Start, applies each entry in World.PritevioXmlInfos to the scene object with the same name:
 * enable 0 disables its UIButton, 1 leaves it alone and 2 hides the object. The list must be
 * filled before this Start runs.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ApplyXMLData : MonoBehaviour
{
    private UIButton button;

    public virtual void Start()
    {
        var enumerator = UnityRuntimeServices.GetEnumerator(World.PritevioXmlInfos);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is World.PritevioXmlData))
                current = RuntimeServices.Coerce(current, typeof(World.PritevioXmlData));
            World.PritevioXmlData data = (World.PritevioXmlData) current;
            // GameObject.Find only finds active objects; names with no active match, and objects
            // without a UIButton, are skipped.
            GameObject target = GameObject.Find(data.name);
            UnityRuntimeServices.Update(enumerator, data);
            if (target != null)
            {
                button = (UIButton) target.GetComponent("UIButton");
                if (button != null)
                {
                    // Values other than 0, 1 and 2 change nothing.
                    if (data.enable == 0)
                    {
                        button.isEnabled = false;
                    }
                    else if (data.enable == 1)
                    {
                        continue;
                    }
                    else if (data.enable == 2)
                    {
                        target.SetActive(false);
                    }
                }
            }
        }
    }
}
