/*
 * Runs toasts with the same pooled, stacked scheme as the popup controller, from depth 3000 upward
 * but without a dim or input block. Showing a toast starts a 2 second iTween on it, and when that
 * finishes, CloseView is called. Each toast therefore closes itself, which pops it and reshows the
 * toast beneath with a fresh timer. Hiding has no animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RalnerelToastController : ViewController
{
	private RalnerelPopupTaskManager taskManager = new RalnerelPopupTaskManager();
	/// <summary>
	/// Toasts draw from 3000 upward, above popups, and hidden non-overlapping toasts drop to 2990.
	/// </summary>
	private int nCurrentDepth = 3000;


    private Dictionary<string, RalnerelPopupView> popupDic = new Dictionary<string, RalnerelPopupView>();

    public RalnerelToastView Show(string name, bool bOverLap = false)
    {
        var newPopup = GetPopupViewByPool(name);
        // The toast already on top is returned without restarting its timer.
        if (newPopup.Equals(GetCurrentPopup()))
            return newPopup;
        newPopup.isOverLap = bOverLap;
        newPopup.ShowView();
        return newPopup;
    }

    public void Show(RalnerelToastView popupView)
    {
        if (popupView.Equals(GetCurrentPopup()))
            return;
        AddPopup(popupView);
        SetPanelDepth(popupView);
        ShowAction(popupView.gameObject);
    }

    public RalnerelToastView Get(string name, bool bOverLap = false)
    {
        var newPopup = GetPopupViewByPool(name);
        newPopup.isOverLap = bOverLap;
        return newPopup;
    }

    public void Close(RalnerelPopupView obj)
    {
        RemovePopup(obj);
    }

    public void Close()
    {
        RalnerelPopupView top = taskManager.GetTopPopup();
        if (top != null)
            RemovePopup(top);
    }

	public void AllClose()
	{
		int nCount = taskManager.GetPopupCount();
		// Hides every stacked toast; there is no dim to update here.
		for(int i = 0 ; i < nCount ; i ++)
		{
			RalnerelPopupView popup = taskManager.Remove();
			if(popup != null)
				HideAction(popup.gameObject);
		}

	}

    public void Clear()
    {
        // Clears only the stack and the name pool; the toast objects themselves are destroyed by
        // the popup manager's Clear.
        taskManager.Clear();
        popupDic.Clear();
    }

    public RalnerelToastView GetCurrentPopup()
    {
        RalnerelPopupView popup = taskManager.GetTopPopup();
        return (RalnerelToastView)popup;
    }

    private RalnerelToastView GetPopupViewByPool(string name)
    {
        RalnerelPopupView popup;
        // Each toast name is instantiated once and then reused.
        if (popupDic.ContainsKey(name))
        {
            popup = popupDic[name];
        }
        else
        {
            var popupObj = PritevioPlatform.GetRalnerelPopupManager().GetToastByName(name);
            popupObj.name = name;
            popupObj.transform.parent = transform;
            popupObj.transform.localPosition = Vector3.zero;
            popupObj.transform.localScale = Vector3.one;
            popup = popupObj.GetComponent<RalnerelPopupView>();
            popupDic.Add(name, popup);
        }
        return (RalnerelToastView)popup;
    }

    private void AddPopup(RalnerelPopupView popup)
    {
        RalnerelPopupView top;
        // An overlapping toast keeps the previous one in the stack, hidden; otherwise the previous
        // toast is dropped.
        if (popup.isOverLap)
        {
            top = taskManager.GetTopPopup();
            if (top != null)
                HideAction(top.gameObject);
        }
        else
        {
            top = taskManager.Remove();
            if (top != null)
                HideAction(top.gameObject);
        }
        taskManager.Add(popup);
    }

    public void RemovePopup(RalnerelPopupView obj)
    {
        if (obj.Equals(taskManager.GetTopPopup()))
        {
            RalnerelPopupView popup = taskManager.Remove();
            HideAction(popup.gameObject);

            // The toast beneath always comes back through ShowView, whose Show call returns early
            // because it is already on top. ShowAction then restarts its 2 second timer.
            popup = taskManager.GetTopPopup();
            if (popup != null)
            {
                popup.ShowView();
                ShowAction(popup.gameObject);
            }

        }
        else
        {
            RalnerelPopupView popup = taskManager.Remove(obj);
            HideAction(popup.gameObject);
        }
    }

    private void SetPanelDepth(RalnerelPopupView popup)
    {
        int nCnt = taskManager.GetPopupCount();
        if (nCnt <= 1)
        {
            nCurrentDepth = 3000;
        }
        else
        {
            // For example, two stacked toasts give 3000 + 20 = 3020.
            nCurrentDepth = 3000 + nCnt * 10;
        }
    }

    private void ChangePanelDepth(RalnerelPopupView popup, int depth)
    {
        List<UIPanel> panelList = new List<UIPanel>();
        panelList.AddRange(popup.GetComponentsInChildren<UIPanel>(true));
        // Panels keep their relative order and get consecutive depths starting from the given
        // base.
        panelList.Sort((UIPanel x, UIPanel y) =>
        {
            return x.depth.CompareTo(y.depth);
        });

        for (int i = 0; i < panelList.Count; i++)
        {
            panelList[i].depth = depth + i;
        }
    }

    protected virtual void ShowAction(GameObject obj)
    {
        ChangePanelDepth(obj.GetComponent<RalnerelPopupView>(), nCurrentDepth);

        // Outside the platform scene the completion step runs at once, so the toast is closed
        // within the same call.
        if (!PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            CompletePopupShowAction(obj);
            return;
        }

        iTween.Stop(obj);
        obj.transform.localScale = Vector3.one;
        // Scaling from one to one changes nothing visible, so the tween acts as a 2 second delay
        // before iTween calls CompletePopupShowAction by name.
        iTween.ScaleFrom(obj, iTween.Hash("scale", Vector3.one, "time", 2.0f, "oncompletetarget", this.gameObject, "oncomplete", "CompletePopupShowAction", "oncompleteparams", obj));
    }

    protected virtual void CompletePopupShowAction(GameObject obj)
    {
        // Closing goes through the view's CloseView, which calls Close on this controller and so
        // reaches RemovePopup.
        obj.GetComponent<RalnerelPopupView>().CloseView();
    }

    public virtual void HideAction(GameObject obj)
    {
        if (!obj.GetComponent<RalnerelPopupView>().isOverLap)
        {
            ChangePanelDepth(obj.GetComponent<RalnerelPopupView>(), 2990);
        }

        if (!PritevioPlatform.GetAppManager().IsPlatformScene())
        {
            CompletePopupHideAction(obj);
            return;
        }

        // Stopping the tween cancels a pending auto-close, and the toast is then hidden right
        // away; both branches end in HideView.
        iTween.Stop(obj);
        obj.transform.localScale = Vector3.one;
        CompletePopupHideAction(obj);
    }

    protected virtual void CompletePopupHideAction(GameObject obj)
    {
        obj.GetComponent<RalnerelPopupView>().HideView();
    }
}
