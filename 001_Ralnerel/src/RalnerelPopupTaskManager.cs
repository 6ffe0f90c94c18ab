/*
 * Keeps popup views in a list used as a stack whose top is the last element. It offers pop,
 * remove-by-reference, peek and count operations, and pop and peek return null on an empty stack.
 */
using System.Collections.Generic;
using UnityEngine;


public class RalnerelPopupTaskManager
{
	private List<RalnerelPopupView> popupList = new List<RalnerelPopupView>();

	public void Clear()
	{
		HistoryClear();
	}



	public void Add(RalnerelPopupView popup)
	{
		popupList.Add(popup);
	}

	public RalnerelPopupView Remove()
	{
		if(popupList.Count == 0)
			return null;
		RalnerelPopupView popup = popupList[popupList.Count -1];
		popupList.RemoveAt(popupList.Count -1);
		return popup;
	}

	public RalnerelPopupView Remove(RalnerelPopupView obj)
	{
		if(popupList.Count == 0)
			return null;
		// Removes a specific popup wherever it sits and keeps the order of the others.
		RalnerelPopupView popup = popupList[popupList.IndexOf(obj)];
		popupList.RemoveAt(popupList.IndexOf(obj));
		return popup;
	}

	public int GetPopupCount()
	{
		return popupList.Count;
	}

	public RalnerelPopupView GetTopPopup()
	{
		if(popupList.Count == 0)
			return null;
		RalnerelPopupView popup = popupList[popupList.Count -1];
		return popup;
	}


	private void HistoryClear()
	{
		// Pops from the top down and deactivates each popup that is still active; null entries are
		// skipped.
		while(popupList.Count > 0)
		{
			RalnerelPopupView popup = popupList[popupList.Count -1];
			popupList.RemoveAt(popupList.Count -1);

			if(popup == null || !popup.gameObject.activeSelf)
				continue;
			popup.gameObject.SetActive(false);
		}
		popupList.Clear();
	}
}
