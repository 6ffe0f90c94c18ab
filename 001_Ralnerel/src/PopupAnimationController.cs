/*
 * Static iTween helpers for popup and page transitions: scale in, slide up from below, slide down
 * and hide, and a vertical banner stretch. Each helper first stops running tweens on the object,
 * so a new transition does not compete with an old one.
 */
using UnityEngine;

public class PopupAnimationController : MonoBehaviour {

    /// <summary>
    /// Set in Start; PageDownAnimation uses it as the target of its completion callback, so an
    /// instance must have started first.
    /// </summary>
    static PopupAnimationController instance;

    void Start()
    {
        instance = this;
    }

    public static void PopupAnimation(GameObject obj, float delayTime = 0)
    {
        iTween.Stop(obj);
        obj.transform.localScale = Vector3.zero;
		iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "delay", delayTime));
    }

    public static void PageAnimation(GameObject obj, float delayTime = 0)
    {
        iTween.Stop(obj);
        obj.SetActive(true);
        Vector3 localPos = Vector3.zero;
		// Places the page at y equal to minus twice the top position, then slides it to the local
		// origin.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, -(NGUIScreenSize.GetTopPos(obj) * 2), obj.transform.localPosition.z);
		iTween.MoveTo(obj, iTween.Hash("position", localPos, "time", 0.6f, "easetype", iTween.EaseType.easeOutExpo, "islocal", true, "delay", delayTime));
    }

    public static void PageUpAnimation(GameObject obj, float delayTime = 0)
    {
        iTween.Stop(obj);
        obj.SetActive(true);
        Vector3 localPos = Vector3.zero;
		iTween.MoveTo(obj, iTween.Hash("position", localPos, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo, "islocal", true, "delay", delayTime));
    }

    public static void PageDownAnimation(GameObject obj, float delayTime = 0)
    {
        iTween.Stop(obj);
		// Slides down by twice the top position from wherever the object is, and
		// onPageDownAnimationComplete deactivates it at the end.
		Vector3 localPos = new Vector3 (obj.transform.localPosition.x, obj.transform.localPosition.y - (NGUIScreenSize.GetTopPos (obj) * 2), obj.transform.localPosition.z);
		iTween.MoveTo(obj, iTween.Hash("position", localPos, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo, "islocal", true, "delay", delayTime
            , "oncompletetarget", instance.gameObject, "oncomplete", "onPageDownAnimationComplete", "oncompleteparams", obj));
    }

    public static void BannerAnimation(GameObject obj, bool isShow)
    {
        iTween.Stop(obj);
        Vector3 scaleVec;
        if (isShow)
        {
            obj.transform.localScale = new Vector3(1f, 0f, 1f);
            scaleVec = new Vector3(1f, 1f, 1f);
        }
        else
        {
            // Hiding only scales y to 0; the object stays active.
            scaleVec = new Vector3(1f, 0f, 1f);
        }
        iTween.ScaleTo(obj, iTween.Hash("scale", scaleVec, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
    }



    void onPageDownAnimationComplete(GameObject target)
    {
        target.SetActive(false);
    }
}
