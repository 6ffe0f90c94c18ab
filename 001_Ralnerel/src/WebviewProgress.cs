/*
 * Spins an indicator object while active and destroys its own game object after durationTime
 * seconds, 8 by default.
 */
using UnityEngine;
using System.Collections;

public class WebviewProgress : MonoBehaviour {

    public GameObject indicatorGob;
    public float value;
    public bool checkingValue = false;

    public UISprite inCircle;
    public UISprite outCircle;

    public float durationTime = 8f;

    public Vector3 vct3 = new Vector3(0, 0, 10);

	// Use this for initialization
    void Start()
    {
        checkingValue = false;
	    StartCoroutine ("StartAni");
	}

    IEnumerator StartAni()
    {
        checkingValue = true;
        yield return new WaitForSeconds(durationTime);
        checkingValue = false;
        Destroy(this.gameObject);
    }
        
	// Update is called once per frame
	void Update () {
        if (checkingValue)
        {
            // Rotates by vct3 each frame, 10 degrees around z by default, so the spin speed
            // follows the frame rate.
            indicatorGob.transform.Rotate(vct3);
        }	
	}

    public void Initialization()
    {
        checkingValue = false;
        StopCoroutine("StartAni");
    }

    void OnDestroy()
    {
        Initialization();
    }
}
