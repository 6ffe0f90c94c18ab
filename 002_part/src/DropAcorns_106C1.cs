/*
 * Drops acorns near the car object `targetTicoCar` while `isStartDropAcorn` is set, which
 * `StartDropAcorn` and `StopDropAcorn` toggle. Each frame has a random chance to spawn one acorn
 * and play a sound.
 */
using System;
using UnityEngine;

[Serializable]
public class DropAcorns_106C1 : MonoBehaviour
{
    public bool isStartDropAcorn;

    public GameObject acornPrefab;

    public GameObject targetTicoCar;

    public AudioClip dropSE;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (isStartDropAcorn)
        {
            SetDropTween();
        }
    }

    public virtual void StartDropAcorn()
    {
        isStartDropAcorn = true;
    }

    public virtual void StopDropAcorn()
    {
        isStartDropAcorn = false;
    }

    public virtual void SetDropTween()
    {
        // `Range` with ints excludes the upper bound, so this is a 1 in 10 chance each frame.
        if (UnityEngine.Random.Range(0, 10) == 0)
        {
            this.audio.PlayOneShot(dropSE);

            // The x offset is 0.4 minus a value in [0,1], so it falls between -0.6 and +0.4 from
            // the car. The acorn sits 1.6 above and 1.2 ahead of it and is destroyed after 2
            // seconds.
            UnityEngine.Object.Destroy(((GameObject)Instantiate(acornPrefab, new Vector3(targetTicoCar.gameObject.transform.position.x - (UnityEngine.Random.Range(0f, 1f) - 0.4f), targetTicoCar.gameObject.transform.position.y + 1.6f, targetTicoCar.gameObject.transform.position.z + 1.2f), Quaternion.identity)), 2f);
        }
    }

    public virtual void Main()
    {
    }
}
