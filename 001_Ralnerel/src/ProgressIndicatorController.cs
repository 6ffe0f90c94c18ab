/*
 * Keeps one loading indicator. ShowProgressIndicator replaces any current indicator with a fresh
 * prefab parented under this object, and DestroyProgressIndicator removes it after half a second.
 * The first instance to wake becomes the static Instance, and later copies destroy themselves in
 * Awake.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// PorgressIndicatorController를 관리합니다. 
/// </summary>
public class ProgressIndicatorController : MonoBehaviour {

    // progressIndicator는 resource에 pull 되어있습니다. 
    public GameObject progressIndicator;
    public GameObject currentProgressIndicator;

    public bool check = false;

    static ProgressIndicatorController instance;
    public static ProgressIndicatorController Instance
    {
        get { return instance; }
    }


    void Awake ()
    {
        if ( instance != null)
        {
            DestroyImmediate(gameObject);
            return ;
        }
	    if ( check == false )
        {
            instance = this;
            check = true;
        }
	}


    void OnDestroy()
    {
        StopCoroutine("WaitTick");
    }


    public void ShowProgressIndicator()
    {
        // Stops a pending delayed removal, so a Show call soon after a Destroy call keeps the new
        // indicator.
        StopCoroutine("WaitTick");

        if (instance != null)
        {
            DestroyImmediateProgressIndicator();
        }
        // The prefab named with the skin id is tried first. If the skin is inactive or that
        // resource is missing, the default prefab is loaded.
        if (OBBEVOServiceClient.skinInfo.GetActivity())
        {
            Object obj = Resources.Load("components/ProgressIndicator_" + OBBEVOServiceClient.skinInfo.id);
            if (obj != null)
            {
                currentProgressIndicator = Instantiate(obj) as GameObject;
            }
        }

        if (currentProgressIndicator == null)
        {
            currentProgressIndicator = Instantiate(Resources.Load("components/ProgressIndicator")) as GameObject;
        }
        

        currentProgressIndicator.transform.parent = gameObject.transform;
        currentProgressIndicator.transform.localScale = new Vector3(1, 1, 1);
        currentProgressIndicator.transform.localPosition = new Vector3(1, 1, 1);
    }

    public void DestroyProgressIndicator()
    {
        // During the 0.5 s wait, ShowProgressIndicator can stop this coroutine and replace the
        // indicator itself.
        StartCoroutine("WaitTick");
    }


    public void DestroyImmediateProgressIndicator()
    {
        if (currentProgressIndicator != null)
        {
            DestroyImmediate(currentProgressIndicator);
            currentProgressIndicator = null;
        }
    }

    IEnumerator WaitTick()
    {
        yield return new WaitForSeconds(0.5f);
        if (currentProgressIndicator !=null)
        {
            Destroy(currentProgressIndicator);
            currentProgressIndicator = null;
        }
    }
}
