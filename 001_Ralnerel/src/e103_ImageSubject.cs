/*
 * Keeps the subject image hidden at start and whenever this object is disabled, and lets callers
 * show it or activate the quiz and answer direction objects.
 */
using UnityEngine;

public class e103_ImageSubject : MonoBehaviour 
{
	public GameObject ImageSubject;
	public GameObject CS_QuizDirection;
	public GameObject CS_AnswerDirection;

	public float NoiseTime = 0.3f;

	
	void Start () {
		ImageSubject.SetActive(false);
	}
	public void ShowImageSubject()
	{
		ImageSubject.SetActive(true);
		
	}
	public void QuizDirection()
	{
		CS_QuizDirection.SetActive(true);
	}
	public void AnswerDirection()
	{
		CS_AnswerDirection.SetActive(true);
	}
	void OnDisable()
	{
		ImageSubject.SetActive(false);
	}
 
}
