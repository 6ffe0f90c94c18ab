/*
 * Clears the global preview-play flag whenever the main scene starts.
 */
using UnityEngine;

public class MainSceneEvent : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        if (ConstSystemData.playPreview == true)
        {
            ConstSystemData.playPreview = false;
        }
	}
}
