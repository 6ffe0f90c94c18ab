/*
 * Drives a tab button with two visual states, an active object and an inactive object, and slides
 * the active one between the inactive object's position and this object's position with iTween.
 * Lock icons are shown whenever the flag passed to SetService is false.
 */
using UnityEngine;

public class MainLevelSelectButton : MonoBehaviour 
{
	public GameObject activeButton;
	public GameObject inActiveButton;
    public UILabel labelTapTitle;
    public GameObject[] spriteLockIconArray;

    public bool isService;

    /// <summary>
    /// The parameter shadows the isService field, which this method leaves unchanged.
    /// </summary>
    public void SetService(bool isService)
    {
        if (spriteLockIconArray.Length >0)
        {
            for( int i=0; i<spriteLockIconArray.Length; i++)
                spriteLockIconArray[i].SetActive(!isService);
        }
    }

    public void SetActiveButton(bool pBbuttonActive)
	{
		if(pBbuttonActive)
		{
            activeButton.SetActive(true);
            inActiveButton.SetActive(false);
		}
		else
		{
            activeButton.SetActive(false);
            inActiveButton.SetActive(true);
		}
	}
	
	public void ShowAction()
	{
        if (!activeButton.activeSelf)
        {
            activeButton.SetActive(true);
            inActiveButton.SetActive(false);
            // Starting from the inactive object's spot makes the active button slide in to this
            // object's own position over 0.1 seconds.
            activeButton.transform.position = inActiveButton.transform.position;
            iTween.MoveTo(activeButton, iTween.Hash("position", transform.position, "time", 0.1f, "easetype", iTween.EaseType.easeInQuad));
           
        }
	}
	
	public void HideAction()
	{
        if (activeButton.activeSelf)
        {
            // The swap back to the inactive object waits for HideComplete, which iTween calls on
            // this object once the slide ends.
            iTween.MoveTo(activeButton, iTween.Hash("position", inActiveButton.transform.position, "time", 0.1f, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "HideComplete", "oncompletetarget", gameObject));
        }
	}
	
	void HideComplete()
	{
        activeButton.SetActive(false);
        inActiveButton.SetActive(true);
	}
	
	void Start () 
    {
	    
	}
}
