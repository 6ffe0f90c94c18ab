/*
 * Shows one panel of a tab strip and hides the rest, switching each tab's "on" and "off" button
 * objects to match. Every OnClickTabButtonN call passes its own index to one shared routine. The
 * three object arrays are matched by index, so the button arrays must be at least as long as
 * openTargetObjBundle. SetupAnchor briefly activates each panel so it can find a scroll view
 * inside it.
 */
using UnityEngine;
using System.Collections;

public class MenuTabButtonComponent : MonoBehaviour
{
	public GameObject[] onbuttonObjBundle;
    public GameObject[] offButtonObjBundle;
    public GameObject[] openTargetObjBundle;
    public TabTypeName tabTypeName;
    public UIScrollView uIScrollView;
    
	/// <summary>
	/// Each panel is turned on and then off again, so every panel ends up hidden. The scroll view
	/// that is kept comes from the last panel with an index above 0; it is null if that panel has
	/// none.
	/// </summary>
	public void SetupAnchor()
	{     //===== Panel Anchor Target Setup =====
  		for (int i = 0; i < this.openTargetObjBundle.Length; ++i)
		{
      		this.openTargetObjBundle[i].SetActive(true);

			if(i != 0)
			{
				uIScrollView = this.openTargetObjBundle[i].GetComponentInChildren<UIScrollView>();
			}

      		this.openTargetObjBundle[i].SetActive(false);
    	}
	}

    /// <summary>
    /// The loop first sets every button to "off" and shows only the matching panel. The chosen "on"
    /// button is enabled last, so number must be a valid index into onbuttonObjBundle.
    /// </summary>
    private void AllbuttonObjSetActiveFalse(int number)
    {

        for (int i = 0; i < this.openTargetObjBundle.Length; ++i)
        {
            this.onbuttonObjBundle[i].SetActive(false);
            this.offButtonObjBundle[i].SetActive(true);
            if(number == i )
            {

                this.openTargetObjBundle[i].SetActive(true);

                if (tabTypeName == TabTypeName.learningReportTab)
                {
                }
                                                                        
            }
            else
            {
                this.openTargetObjBundle[i].SetActive(false);                            
            }
        }

        this.onbuttonObjBundle[number].SetActive(true);
    }

    /// <summary>
    /// Waits 0.01 seconds and then resets whichever scroll view SetupAnchor stored last.
    /// </summary>
    IEnumerator RePositioncoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        uIScrollView.ResetPosition();
    }
    public void OnClickTabButton0()
    {
        AllbuttonObjSetActiveFalse(0);
    }
    public void OnClickTabButton1()
    {
        AllbuttonObjSetActiveFalse(1);
    }
    public void OnClickTabButton2()
    {
        AllbuttonObjSetActiveFalse(2);
    }
    public void OnClickTabButton3()
    {
        AllbuttonObjSetActiveFalse(3);
    }
    public void OnClickTabButton4()
    {
        AllbuttonObjSetActiveFalse(4);
    }

    public void OnClickTabButton5()
    {
        AllbuttonObjSetActiveFalse(5);
    }
}
