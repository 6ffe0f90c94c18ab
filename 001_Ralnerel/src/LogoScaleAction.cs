/*
 * Plays a three-stage pop on this object, with each stage chained to the next through iTween's
 * oncomplete callback on the same object.
 */
using UnityEngine;

public class LogoScaleAction : MonoBehaviour 
{
    Vector3 defaultScale = Vector3.one;

    public void ScaleUpAction()
    {
        // Adds are relative to the current scale, so starting at one the object goes to 1.3, then
        // to 0.9, then ScaleTo snaps it back to one.
        iTween.ScaleAdd(gameObject, iTween.Hash("amount", defaultScale * 0.3f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "ScaleDownAction", "oncompletetarget", gameObject));
    }

    void ScaleDownAction()
    {
        iTween.ScaleAdd(gameObject, iTween.Hash("amount", -defaultScale * 0.4f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "ScaleOriginAction", "oncompletetarget", gameObject));
    }

    void ScaleOriginAction()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", defaultScale, "time", 0.05f, "easetype", iTween.EaseType.easeOutQuad));
    }
}
