/*
 * Turns taps into raycasts from the assigned camera on iOS and Android, counting a tap when the
 * touch ends or is cancelled, and turns left clicks into raycasts on other platforms. Each hit on
 * checkItem starts the next success action in order. Hits are ignored while time is paused.
 */
using System;
using UnityEngine;

[Serializable]
public class e202w1_simple_index_touch_game : MonoBehaviour {
    public Camera cam;
    public GameObject checkItem;
    public GameObject[] successActionItem;
    private Ray ray;
    private RaycastHit hit;
    private int index = 0;
    public virtual void Start () { }
    public virtual void Update () {
            if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if(Input.touchCount > 0)
                if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    ray = cam.ScreenPointToRay(Input.touches[0].position);
                    // Touch rays reach 100 units, while mouse rays reach 1000.
                    if(Physics.Raycast(ray, out hit, 100))
                    {
                        if(Time.timeScale == 0)  return;            
                        CheckProcess(hit);
                    }
                }
            }
            else 
            {
                if(Input.GetMouseButtonDown(0))
                {
                    ray = cam.ScreenPointToRay(Input.mousePosition);
                    if(Physics.Raycast(ray, out hit, 1000))
                    {
                        if(Time.timeScale == 0)  return;
                        CheckProcess(hit);
                    }
                }
            }
    }
    public virtual void CheckProcess(RaycastHit hit) {
        if(hit.transform.gameObject == checkItem)
        {
            // The nth hit on checkItem triggers successActionItem[n-1], and index is never reset,
            // so the array needs one entry per expected hit.
            successActionItem[index].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
            index++;
        }
    }
}
