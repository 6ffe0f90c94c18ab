/*
 * Runs a stack of NGUI popups under this object. Popups are loaded once by name through the popup
 * manager, pooled, pushed onto a RalnerelPopupTaskManager, and shown or hidden with iTween scale
 * animations. A view's ShowView calls back into Show(view), which stacks the view, picks a panel
 * depth from the stack size and animates it in. Closing pops the popup and reshows the one
 * beneath. A dim panel under the popups is shown only while the stack is non-empty, and an
 * input-block panel covers the screen while a show animation runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class RalnerelPopupController : ViewController
{
	protected GameObject dim;
	protected GameObject block;

	private Dictionary<string, RalnerelPopupView> popupDic = new Dictionary<string, RalnerelPopupView>();
	private RalnerelPopupTaskManager taskManager = new RalnerelPopupTaskManager();

	/// <summary>
	/// Popups draw from 2010 upward. That is above the dim at 1999 and the depth 2000 given to
	/// hidden popups, and below the input block at 10000.
	/// </summary>
	protected int baseDepth = 2010;
	private int nCurrentDepth = 2010;

	public RalnerelPopupUIView Show(string name, bool bOverLap = false)
	{
		RalnerelPopupUIView newPopup = GetPopupViewByPool(name);
		// Asking for the popup already on top returns it without showing it again.
		if(newPopup.Equals(GetCurrentPopup()))
			return newPopup;
		newPopup.isOverLap = bOverLap;
		// ShowView on a popup view routes back into Show(view) below before it activates the
		// object.
		newPopup.ShowView();
		return newPopup;
	}

	public void Show(RalnerelPopupUIView popupView)
	{
		if(popupView.Equals(GetCurrentPopup()))
			return;
		AddPopup(popupView);
		SetPanelDepth(popupView);
		ShowAction(popupView.gameObject);
	}

	public RalnerelPopupUIView Get(string name, bool bOverLap = false)
	{
		RalnerelPopupUIView newPopup = GetPopupViewByPool(name);
		newPopup.isOverLap = bOverLap;
		return newPopup;
	}

	public void Close(RalnerelPopupView obj)
	{
		RemovePopup(obj);
		CheckGoogleLog();
	}

	public void Close()
	{
		RalnerelPopupView top = taskManager.GetTopPopup();
		if(top != null)
			RemovePopup(top);
		CheckGoogleLog();
	}

	public void AllClose()
	{
		int nCount = taskManager.GetPopupCount();
		// Pops as many times as the count taken before the loop, so every stacked popup is hidden,
		// and then the dim is turned off.
		for(int i = 0 ; i < nCount ; i ++)
		{
			RalnerelPopupView popup = taskManager.Remove();
			if(popup != null)
				HideAction(popup.gameObject);
		}
		CheckDim();
		CheckGoogleLog();
	}

	public void Clear()
	{
		// The dim and input block are destroyed here; CheckDim and BlockInput recreate them when
		// next needed.
		taskManager.Clear();
		popupDic.Clear();
		Destroy(dim);
		Destroy(block);
	}

	public RalnerelPopupUIView GetCurrentPopup()
	{
		RalnerelPopupView popup = taskManager.GetTopPopup();
		return (RalnerelPopupUIView)popup;
	}

	public int GetPopupCount()
	{
		return taskManager.GetPopupCount();
	}

	private RalnerelPopupUIView GetPopupViewByPool(string name)
	{
		RalnerelPopupView popup;
		// Each name is instantiated once and then reused, so showing the same name twice gives the
		// same object.
		if(popupDic.ContainsKey(name))
		{
			popup = popupDic[name];
		}
		else
		{
			GameObject popupObj = PritevioPlatform.GetRalnerelPopupManager().GetPopupByName(name);
			popupObj.name = name;
			popupObj.transform.parent = this.transform;
			popupObj.transform.localPosition = Vector3.zero;
			popupObj.transform.localScale = Vector3.one;
			popup = popupObj.GetComponent<RalnerelPopupView>();
			popupDic.Add(name, popup);
		}
		return (RalnerelPopupUIView)popup;
	}

	private void AddPopup(RalnerelPopupView popup)
	{
		RalnerelPopupView top;
		// An overlapping popup keeps the previous top in the stack, only hidden, so that popup
		// returns when this one closes. Otherwise the previous top is dropped from the stack.
		if(popup.isOverLap)
		{
			top = taskManager.GetTopPopup();
			if(top != null)
				HideAction(top.gameObject);
		}
		else
		{
			top = taskManager.Remove();
			if(top != null)
				HideAction(top.gameObject);
		}
		taskManager.Add(popup);

		CheckDim();
	}

	public void RemovePopup(RalnerelPopupView obj)
	{
		if(obj.Equals(taskManager.GetTopPopup()))
		{
			RalnerelPopupView popup = taskManager.Remove();
			HideAction(popup.gameObject);

			// Whether the removed popup overlapped decides how the one beneath comes back. It is
			// either reactivated directly, or brought back through ShowView, whose Show call
			// returns early because that popup is already on top.
			if(popup.isOverLap)
			{
				popup = taskManager.GetTopPopup();
				if(popup != null)
				{
					popup.gameObject.SetActive(true);
					ShowAction(popup.gameObject);
				}
			}
			else
			{
				popup = taskManager.GetTopPopup();
				if(popup != null)
				{
					popup.ShowView();
					ShowAction(popup.gameObject);
				}
			}
			CheckDim();
		}
		else
		{
			// A popup below the top is taken out of the stack and hidden without touching the dim
			// or the current top.
			RalnerelPopupView popup = taskManager.Remove(obj);
			HideAction(popup.gameObject);
		}
	}

	private void SetPanelDepth(RalnerelPopupView popup)
	{
		int nCnt = taskManager.GetPopupCount();
		if(nCnt <= 1)
		{
			nCurrentDepth = baseDepth;
		}
		else
		{
			// Depth grows by 10 per stacked popup, leaving room for ten panels each; for example,
			// three popups give 2010 + 30 = 2040.
			nCurrentDepth = baseDepth + nCnt*10;
		}
	}

	private void ChangePanelDepth(RalnerelPopupView popup, int depth)
	{
		List<UIPanel> panelList = new List<UIPanel>();
		panelList.AddRange(popup.GetComponentsInChildren<UIPanel>(true));
		// Panels keep their relative order. With base 2040, panels at depths 5, 1 and 3 end up as
		// 2042, 2040 and 2041.
		panelList.Sort((UIPanel x, UIPanel y) => {
			return x.depth.CompareTo(y.depth);
		});

		for(int i = 0 ; i < panelList.Count ; i ++)
		{
			panelList[i].depth = depth + i;
		}
	}
	protected virtual void ShowAction(GameObject obj)
	{
		BlockInput(true);
		ChangePanelDepth(obj.GetComponent<RalnerelPopupView>(), nCurrentDepth);

		// Outside the platform scene no animation runs and input is unblocked at once.
		if(!PritevioPlatform.GetAppManager().IsPlatformScene())
		{
			CompletePopupShowAction(obj);
			return;
		}

		// Stopping any running tween and resetting the scale first keeps a half-finished animation
		// from leaving the popup at a partial size.
		iTween.Stop(obj);
		obj.transform.localScale = Vector3.one;
		// When the scale-up finishes, iTween calls CompletePopupShowAction by name on this object,
		// so renaming that method would leave input blocked.
		iTween.ScaleFrom(obj, iTween.Hash("scale", Vector3.zero, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo, "oncompletetarget", this.gameObject, "oncomplete", "CompletePopupShowAction", "oncompleteparams", obj));
	}

	protected virtual void CompletePopupShowAction(GameObject obj)
	{
		BlockInput(false);
	}

	public virtual void HideAction(GameObject obj)
	{
		// Only non-overlapping popups drop to depth 2000; an overlapping one keeps its depth.
		if(!obj.GetComponent<RalnerelPopupView>().isOverLap)
		{
			ChangePanelDepth(obj.GetComponent<RalnerelPopupView>(), 2000);
		}

		if(!PritevioPlatform.GetAppManager().IsPlatformScene())
		{
			CompletePopupHideAction(obj);
			return;
		}

		iTween.Stop(obj);
		obj.transform.localScale = Vector3.one;
		// CompletePopupHideAction deactivates the object once the 0.3 second shrink finishes.
		iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", this.gameObject, "oncomplete", "CompletePopupHideAction", "oncompleteparams", obj));
	}

	protected virtual void CompletePopupHideAction(GameObject obj)
	{
		obj.GetComponent<RalnerelPopupView>().HideView();
	}

	public void CheckDim()
	{
		if(dim == null)
		{
			dim = PritevioPlatform.GetRalnerelPopupManager().GetDimBlock();
			dim.name = "DimBlock";
			dim.transform.parent = this.transform;
			dim.transform.localPosition = Vector3.zero;
			dim.transform.localScale = Vector3.one;
			dim.GetComponent<UIPanel>().depth = 1999;
		}

		if(taskManager.GetPopupCount() > 0)
		{
			dim.SetActive(true);
		}
		else
		{
			dim.SetActive(false);
		}
	}

	public void BlockInput(bool isBlock)
	{
		if(block == null)
		{
			block = PritevioPlatform.GetRalnerelPopupManager().GetInputBlock();
			block.name = "InputBlock";
			block.transform.parent = this.transform;
			block.transform.localPosition = Vector3.zero;
			block.transform.localScale = Vector3.one;
			block.GetComponent<UIPanel>().depth = 10000;
		}
			
		block.SetActive(isBlock);
	}
}
