/*
 * Keeps a stack of page modals that are loaded once by name, pooled for reuse and animated with
 * iTween. Show(name) fetches the pooled view and calls its ShowView, which calls back into
 * Show(view). Show(view) pushes the view, hides or replaces the previous top, sets the panel depth
 * and plays the show animation. Closing pops the top view and brings back the one below. A shared
 * dim backdrop is active whenever the stack is not empty, an input block object sits at the
 * highest depth, and animations run only in the platform main scene; in other scenes completion
 * happens at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RalnerelPageModalController: ViewController
{
    /// <summary>
    /// Pooled views keyed by name. Only Clear removes entries, so each name is loaded once.
    /// </summary>
    protected Dictionary<string, RalnerelPopupView> popupDic = new Dictionary<string, RalnerelPopupView>();

    protected RalnerelPopupTaskManager taskManager = new RalnerelPopupTaskManager();

    protected GameObject dim;

    protected GameObject block;

    /// <summary>
    /// Depths for shown modals start here and go up. The dim sits at 999, hidden replaced views
    /// drop to 1000, and the input block sits at 10000.
    /// </summary>
    protected int baseDepth = 1010;

    protected int nCurrentDepth = 1010;

    public RalnerelPageModalView Show(string name,  bool bOverLap = false)
    {
        RalnerelPageModalView obj = GetPopupViewByPool(name);

        // Showing the view that is already on top does nothing, so a repeated request neither
        // restacks the view nor replays its animation.
        if (obj.Equals(GetCurrentPopup()))
        {
            return obj;
        }

        // The flag must be set before ShowView, because AddPopup reads it to decide whether the
        // old top stays on the stack or is removed.
        obj.isOverLap = bOverLap;
       
        obj.ShowView();
        return obj;
    }

    public void Show(RalnerelPageModalView popupView)
    {
        // Direct callers get the same guard, so a view already on top is not pushed a second time.
        if (popupView.Equals(GetCurrentPopup()))
        {
            return;
        }

        // The order matters. AddPopup changes the stack count, SetPanelDepth reads that count to
        // choose a depth, and ShowAction then applies the depth.
        AddPopup(popupView);

        SetPanelDepth(popupView);

        ShowAction(popupView.gameObject);
    }

    public RalnerelPageModalView Get(string name, bool bOverLap = false)
    {
        // Unlike Show, this only loads the view and sets its flag; the view is not stacked or
        // displayed.
        RalnerelPageModalView obj = GetPopupViewByPool(name);
        obj.isOverLap = bOverLap;

        return obj;
    }

    public void Close(RalnerelPopupView obj)
    {
        RemovePopup(obj);

        CheckGoogleLog();
    }

    public void Close()
    {
        RalnerelPopupView top = taskManager.GetTopPopup();
        if (top == null)
        {
            return;
        }
        Close(top);
        CheckGoogleLog();
    }

    public void AllClose()
    {
        // The count is read once before the loop because each Remove makes the stack smaller.
        int count = taskManager.GetPopupCount();
        for (int i = 0; i < count; ++i)
        {
            RalnerelPopupView v = taskManager.Remove();
            if (v != null)
            {
                HideAction(v.gameObject);
            }

        }
        CheckDim();

        CheckGoogleLog();

    }

    public void Clear()
    {
        // Empties the stack and the pool and destroys the shared dim and input block. CheckDim and
        // BlockInput load them again when they next find them null.
        taskManager.Clear();
        popupDic.Clear();

        Destroy(dim);
        Destroy(block);
    }

    public RalnerelPageModalView GetCurrentPopup()
    {
        RalnerelPopupView top = taskManager.GetTopPopup();

        // The cast expects every stacked view to be a page modal; a null top passes through the
        // cast as null.
        return (RalnerelPageModalView)top;
    }

    public int GetPopupCount()
    {
        return taskManager.GetPopupCount();
    }

    private RalnerelPageModalView GetPopupViewByPool(string name)
    {
        RalnerelPopupView popupView;
        if (popupDic.ContainsKey(name))
        {
            popupView = popupDic[name];
        }
        else
        {
            // The first request for a name loads the object from the popup manager and renames it
            // to the key. It is then placed under this controller at zero position and unit scale,
            // in the same space as the dim and the block.
            GameObject obj = PritevioPlatform.GetRalnerelPopupManager().GetPageModalByName(name);
            obj.name = name;

            obj.transform.parent = this.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;


            popupView = obj.GetComponent<RalnerelPopupView>();
            popupDic.Add(name, popupView);
        }

        return (RalnerelPageModalView) popupView;
    }

    private void AddPopup(RalnerelPopupView popup)
    {
        RalnerelPopupView top;
        // An overlapping view leaves the old top on the stack and only hides it, so closing the
        // overlapping view can bring the old top back. Otherwise the old top is popped and hidden,
        // and the new view replaces it.
        if (popup.isOverLap)
        {
            top = taskManager.GetTopPopup();
            if (top != null)
            {
                HideAction(top.gameObject, true);
            }
        }
        else
        {
            top = taskManager.Remove();
            if (top != null)
            {
                HideAction(top.gameObject);
            }
        }
        taskManager.Add(popup);

        CheckDim();

    }

    public void RemovePopup(RalnerelPopupView obj)
    {
        // Only closing the top view brings back the one below. A view that overlapped is
        // reactivated and animated in. Otherwise prv.ShowView runs; for a page modal this calls
        // back into Show, which returns at once because the view is already on top, so the
        // ShowAction here plays the animation.
        if (obj.Equals(taskManager.GetTopPopup()))
        {
            RalnerelPopupView hidePopup = taskManager.Remove();
            HideAction(hidePopup.gameObject);

            if (hidePopup.isOverLap)
            {
                RalnerelPopupView prv = taskManager.GetTopPopup();
                if (prv != null)
                {
                    prv.gameObject.SetActive(true);
                    ShowAction(prv.gameObject);
                }

            }
            else
            {
                RalnerelPopupView prv = taskManager.GetTopPopup();
                if (prv != null)
                {
                    prv.ShowView();
                    ShowAction(prv.gameObject);
                }
            }

            CheckDim();

        }
        else
        {
            // A view below the top is taken out of the middle of the stack and hidden, without
            // changing the views around it or the dim.
            RalnerelPopupView hidePopup = taskManager.Remove(obj);
            HideAction(hidePopup.gameObject);

        }
        
    }

    private void SetPanelDepth(RalnerelPopupView popup)
    {
        int count = taskManager.GetPopupCount();

        // Example: with one stacked view the depth is 1010; with three stacked views it is 1010 +
        // 10 * 3 = 1040.
        if (count <= 1)
        {
            nCurrentDepth = baseDepth;
        }
        else
        {
            nCurrentDepth = baseDepth + 10 * count; // Page와 Page 가 Overlap 되는 경우는 없음
        }
    }


    /// <summary>
    /// Panels, inactive ones included, are sorted by their current depth, so their order inside the
    /// view is kept. From a start of 1010, four panels get 1010, 1011, 1012 and 1013.
    /// </summary>
    private void ChangePanelDepth(RalnerelPopupView popup, int depth)
    {
        List<UIPanel> panels = new List<UIPanel>();
        panels.AddRange(popup.GetComponentsInChildren<UIPanel>(true));

        panels.Sort(delegate(UIPanel x, UIPanel y)
                    {
                        return x.depth.CompareTo(y.depth);
                    });

        for (int i = 0; i < panels.Count; i++)
        {
            panels[i].depth = depth + i;

        }
    }


    protected virtual void ShowAction(GameObject obj)
    {
        StartCoroutine(BlockInput(true));
        // The view's panels receive the depth chosen by SetPanelDepth before any tween starts.
        ChangePanelDepth(obj.GetComponent<RalnerelPopupView>(), nCurrentDepth);

        // Outside the platform main scene the view appears in place, with no tween.
        if( PritevioPlatform.GetAppManager().IsPlatformScene() == false)
        {
            CompletePopupShowAction(obj);
            return;
        }

        // The view is moved to its local zero and tweened in from twice the NGUI screen height
        // lower, easing out over 0.4 seconds.
        float height = Mathf.Abs(NGUIScreenSize.top - NGUIScreenSize.bottom) * 2;
        iTween.Stop(obj);
        obj.transform.localPosition = Vector3.zero;
        iTween.MoveFrom(obj, iTween.Hash("y", obj.transform.position.y - height, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo,
                                         "oncompletetarget", this.gameObject, "oncomplete", "CompletePopupShowAction", "oncompleteparams", obj));
    }

    protected virtual void CompletePopupShowAction(GameObject obj)
    {
        // Input is released only after the half-second wait inside BlockInput.
        StartCoroutine(BlockInput(false));
    }

    public virtual void HideAction(GameObject obj, bool bOverLap = false)
    {
        // Overlapped views keep their depth. Other views drop to 1000, which is below every shown
        // modal and above the dim at 999.
        if (!obj.GetComponent<RalnerelPopupView>().isOverLap)
        {
            ChangePanelDepth(obj.GetComponent<RalnerelPopupView>(), 1000);
        }
        
        if( PritevioPlatform.GetAppManager().IsPlatformScene() == false)
        {
            CompletePopupHideAction(obj);
            return;
        }

        // For an overlapped view the tween target is its current world height, so the view stays
        // in place and is hidden once the 0.5-second tween completes.
        if (bOverLap)
        {
            iTween.Stop(obj);
            obj.transform.localPosition = Vector3.zero;
            iTween.MoveTo(obj, iTween.Hash("y", obj.transform.position.y, "time", 0.5f,
                                           "oncompletetarget", this.gameObject, "oncomplete", "CompletePopupHideAction", "oncompleteparams", obj));
        }
        else
        {
            // Otherwise the view slides down by twice the screen height in 0.3 seconds, and then
            // HideView runs.
            float height = Mathf.Abs(NGUIScreenSize.top - NGUIScreenSize.bottom) * 2;
            iTween.Stop(obj);
            obj.transform.localPosition = Vector3.zero;
            iTween.MoveTo(obj, iTween.Hash("y", obj.transform.position.y - height, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInExpo,
                                           "oncompletetarget", this.gameObject, "oncomplete", "CompletePopupHideAction", "oncompleteparams", obj));
        }
    }

    protected virtual void CompletePopupHideAction(GameObject obj)
    {
        obj.GetComponent<RalnerelPopupView>().HideView();
    }

    public void CheckDim()
    {
        // The dim is loaded once and given depth 999, just under the base modal depth of 1010.
        if (dim == null)
        {
            dim = PritevioPlatform.GetRalnerelPopupManager().GetBackBlock();
            dim.name = "BackBlock";
            dim.transform.parent = transform;
            dim.transform.localPosition = Vector3.zero;
            dim.transform.localScale = Vector3.one;
            dim.GetComponent<UIPanel>().depth = 999;

        }

        if (taskManager.GetPopupCount() > 0)
        {
            dim.SetActive(true);
        }
        else
        {
            dim.SetActive(false);
        }
    }


    /// <summary>
    /// The block is loaded once, at depth 10000, so it sits above every modal panel. Its active
    /// state changes only after the wait.
    /// </summary>
    IEnumerator BlockInput(bool isBlock)
    {
        if (block == null)
        {
            block = PritevioPlatform.GetRalnerelPopupManager().GetInputBlock();
            block.name = "InputBlock";
            block.transform.parent = transform;
            block.transform.localPosition = Vector3.zero;
            block.transform.localScale = Vector3.one;
            block.GetComponent<UIPanel>().depth = 10000;
        }

        // WaitForSeconds counts scaled time, so while AppPause holds timeScale at zero the change
        // waits until Resume.
        yield return new WaitForSeconds(0.5f);

        if (block != null)
        {
            block.SetActive(isBlock);
        }
    }
}
