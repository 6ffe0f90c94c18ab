/*
 * Collects success and fail reports and, a tenth of a second after at least one arrives, sends
 * ActionStart to one reaction object. Success wins over failure when both are reported, and all
 * flags and the counter are then cleared.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class e202w1_Result : MonoBehaviour {
    public GameObject success_Action;
    public GameObject fail_Action;
    private bool bSuccess = false;
    private bool bFail = false;
    private int iCounter = 0;
    public virtual void Start () { Reset(); }
    public virtual void Update () { StartCoroutine(SetResult()); }
    public virtual void SetSuccessResult() { bSuccess = true; iCounter++; }
    public virtual void SetFailResult() { bFail = true; iCounter++; }
    public virtual IEnumerator SetResult() {
        if(iCounter >= 1) {
            yield return new WaitForSeconds(0.1f);
            // Success is checked first, so a fail reported in the same window is dropped by Reset.
            if(bSuccess)
            {
                success_Action.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
                Reset();
            }
            else if(!bSuccess && bFail)
            {
                fail_Action.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
                Reset();
            }
        }
    }
    public virtual void Reset() { bSuccess = false; bFail = false; iCounter = 0; }
}
