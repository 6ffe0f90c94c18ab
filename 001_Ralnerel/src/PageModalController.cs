/*
 * Keeps a stack of open page modals and decides their draw depths. Show fetches a modal by name
 * from the popup manager and skips it if it is already current. Otherwise it plays the open
 * animation, pushes the modal through PageModalTask.Add, calls its ShowPopup and raises
 * OnOpenedModal. Close plays the closing animation, pops the top entry, raises OnClosedModal and
 * makes the new top current. The task is created lazily on first use; Clear drops both events'
 * subscribers and empties the history.
 */
using UnityEngine;
using System.Collections;

public static class PageModalController
{
	private static PageModalComponent	currentModal;

	public delegate void Callback();
	public enum PageFlag
	{
		SingleTop,
		OverTop,
	}


	public static event Callback OnOpenedModal;
	public static event Callback OnClosedModal;

    public static void Clear()
    {
        OnOpenedModal = null;
        OnClosedModal = null;

        if (task != null)
        {
            task.Clear();
        }
    }

	public static PageModalComponent Show(string modalName, PageFlag pageFlag = PageFlag.SingleTop)
	{
		PageModalComponent pageModalComponent = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal(modalName);

		// A repeat request for the modal that is already current returns it without animating,
		// stacking or showing it again.
		if(currentModal != null && modalName.Equals(currentModal.name))
		{
			return pageModalComponent;
		}
		
		PopupAnimationController.PageAnimation(pageModalComponent.gameObject);

		GetTask().Add(pageModalComponent, pageFlag);

		pageModalComponent.ShowPopup();

        if (OnOpenedModal != null)
        {
            OnOpenedModal();
        }

		currentModal = pageModalComponent;

		TapjoyLog.PageView (modalName);
		return pageModalComponent;
	}

    public static void Close(PageModalComponent pageModal)
    {
		if(pageModal == null)
		{}
		else
		{	
			PopupAnimationController.PageDownAnimation(pageModal.gameObject);
			// Remove pops the top entry whichever modal was passed, so passing a modal that is not
			// on top still removes the top one.
			GetTask().Remove();
			
			if (OnClosedModal != null)
			{
				OnClosedModal();
			}
			currentModal = GetTask().GetTopActivateModal();
		}
    }

	public static void CloseCurrentPageModal()
	{
		PageModalController.Close (GetTask ().GetTopActivateModal ());
	}

	private static PageModalTask task;
	public static PageModalTask GetTask()
	{
		if( null == task )
			task = new PageModalTask();
		
		return task;
	}

    public class PageModalTask
    {
		private const int DEFAULT_DEPTH = 51;
		private PageFlag beforeFlag;
		private System.Collections.Stack stack = new System.Collections.Stack();

		private int modalDepth = DEFAULT_DEPTH;
		private int maxDepth = DEFAULT_DEPTH;

        public void Clear()
        {
            HistoryClear();
        }

		public void Add(PageModalComponent pageModal, PageFlag flag)
        {
			UIPanel uiPanel = pageModal.GetRootPanel();
			if (uiPanel != null)
			{
				// SingleTop puts the modal at modalDepth and hides every active modal in the
				// history, leaving the new one alone on the stack.
				if(flag == PageFlag.SingleTop)
				{
					uiPanel.depth = modalDepth;
					pageModal.SetPanelDepth(modalDepth);

					HistoryClear();
					
				}
				else if(flag == PageFlag.OverTop)
				{
					// OverTop: a modal already on the stack first unwinds everything above it,
					// itself included. If the previous Add was also OverTop and at least two
					// entries remain, the top is hidden and replaced while maxDepth is kept.
					// Otherwise the new modal goes one above the top's GetMaxDepth: a top with
					// root 51 and children 52 and 53 gives 54.
					CheckOverwriteAndBreakUpPageHistory(pageModal);

					if (stack.Count > 0)
					{
						if(beforeFlag == PageFlag.OverTop && stack.Count > 1)
						{
							PageModalComponent removeModal = stack.Pop() as PageModalComponent;
							removeModal.gameObject.SetActive(false);
						}
						else 
						{
							PageModalComponent peekModal = stack.Peek() as PageModalComponent;
							maxDepth = peekModal.GetMaxDepth();
							maxDepth += 1;
						}
					}
					pageModal.SetPanelDepth (maxDepth);
				}

				this.beforeFlag = flag;
			}
			stack.Push(pageModal);
        }


		private void CheckOverwriteAndBreakUpPageHistory(PageModalComponent pageModal)
		{
			if(stack.Count == 0)
				return;

			object[] arr = stack.ToArray();

			for (int i = 0; i < arr.Length; ++i) 
			{
				if(arr[i] == pageModal)
				{
					bool popping = true;
					while (popping && stack.Count > 0)
					{
						PageModalComponent modal = stack.Pop() as PageModalComponent;
						modal.gameObject.SetActive(false);

						if(modal == pageModal)
							popping = false;
					}
				}
			}
		}

        public void Remove()
        {
			if (stack.Count == 0)
					return;

			stack.Pop ();

			if(stack.Count == 0)
			{
				modalDepth = DEFAULT_DEPTH;
			}
			else
			{
				// Each removal lowers the base depth by 10 but never below 51, and an empty stack
				// resets it to 51.
				modalDepth = Mathf.Max(DEFAULT_DEPTH, modalDepth - 10);
			}
        }

		public int GetOpenModalCount()
		{
			return this.stack.Count;
		}

		public PageModalComponent GetTopActivateModal()
		{
			if (stack.Count == 0)
				return null;

			PageModalComponent topActivateModal = stack.Peek () as PageModalComponent;

			return topActivateModal;
		}

		/// <summary>
		/// Null entries and already inactive modals are skipped; active ones are deactivated as
		/// they are popped.
		/// </summary>
		private void HistoryClear()
		{
			while (stack.Count > 0)
            {
				PageModalComponent pageModal = stack.Pop() as PageModalComponent;
				if (pageModal == null)
				    continue;

				if (pageModal.gameObject.activeSelf == false)
                    continue;

				pageModal.gameObject.SetActive(false);
			}

			stack.Clear ();
		}
    }
}
