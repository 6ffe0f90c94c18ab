/*
 * Moves itemObj through a sequence of points after an initial delay, with each leg taking its own
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_MoveObjectMultiTimes : MonoBehaviour
{
    public GameObject itemObj;

    public Transform[] movePositions;
    public float[] moveTimes;

    public float delayTime;

    public CbActionItem_MoveObjectMultiTimes()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {

    }

    public virtual IEnumerator ActionStart()
    {
        yield return new WaitForSeconds(delayTime);

        // moveTimes needs at least as many entries as movePositions; each wait matches its tween,
        // so the legs run one after another.
        for (int i = 0; i < movePositions.Length; i++)
        {
            iTween.MoveTo(itemObj, movePositions[i].position, moveTimes[i]);
            yield return new WaitForSeconds(moveTimes[i]);
        }
    }

	public virtual void Main() {}
}
