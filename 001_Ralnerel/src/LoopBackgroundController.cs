/*
 * stop sets every background's speed to 0, and resume sets all of them to the single
 * resumeSpeedVal, so differing original speeds are not restored.
 */
using UnityEngine;

public class LoopBackgroundController : MonoBehaviour 
{
    public LoopBackgrounds[] backgrounds;
    public float resumeSpeedVal;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void stop()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].speed = 0;
        }
    }

    void resume()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].speed = resumeSpeedVal;
        }
    }
}
