/*
 * Writes caption language index 1 into PlayerPrefs when the object starts.
 */
using UnityEngine;

public class CaptionScript_quiz111 : MonoBehaviour
{

	void Start ()
	{
		PlayerPrefs.SetInt ("World.langCaptionIdx", 1);
	}
	void Update ()
	{

	}
}
