/*
 * Animates a loading indicator by enlarging one object at a time in an endless loop, and turns off
 * UI camera input from Start until the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ProgressIndicator : MonoBehaviour {

    public GameObject[] objects;
    
    public float intervalSpeed = 0.6f;
    public float scale = 1.2f;

	void Start () {
        // This takes effect only while the static flag that SystemUICameraSetActive sets is true;
        // otherwise UICameraSetActive returns without change.
        PlatformUiCamera.Instance.UICameraSetActive(false);
	}

    void OnEnable()
    {
        StartCoroutine(StartProgressAnimation());
    }

    IEnumerator StartProgressAnimation()
    {
        int idx = 0;

        while (true)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                GameObject go = objects[i];

                if (i == idx)
                {
                    go.transform.localScale = Vector3.one * scale;
                }
                else
                {
                    go.transform.localScale = Vector3.one;
                }
            }

            yield return new WaitForSeconds(intervalSpeed);

            // After the last object its scale is reset and the loop waits one more interval with
            // nothing enlarged, so 3 objects at 0.6 s make a cycle of 0.6 × 4 = 2.4 s.
            if (idx == objects.Length - 1)
            {
                objects[idx].transform.localScale = Vector3.one;
                yield return new WaitForSeconds(intervalSpeed);
            }

            idx++;

            if (idx >= objects.Length)
            {
                idx = 0;
            }
        }
    }

    void OnDestroy()
    {
        PlatformUiCamera.Instance.UICameraSetActive(true);
        iTween.Stop(gameObject);
        iTween.Stop(gameObject);
    }
}
