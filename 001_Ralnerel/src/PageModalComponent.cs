/*
 * Base behaviour for page modals drawn full or half screen. ShowPopup activates the modal and
 * closes the promotion notice unless this object is named PageModal_Parent. It adds a dim
 * background when showDimBackground is true, shuts off the UI camera for half a second, and makes
 * sure a root UIPanel exists before renumbering the child panels. PageModalController's task reads
 * GetMaxDepth to stack later modals above this one, and ClosePopup hands removal to
 * PageModalController.Close.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageModalComponent : MonoBehaviour
{
	private const float DIM_ALPHA = 0.7f;
	public float speed;
	public iTween.EaseType easeTypeStart;

	public PageModalType	pageModalType;
	private Color DIM_COLOR = new Color32(0,0,0,255);

	UIPanel panel;
	UISprite dim;
	protected bool	showDimBackground = true;

	private List<UIPanel>	panelChilds = new List<UIPanel>();

	public virtual void ShowPopup()
	{
		this.gameObject.SetActive (true);

		if(!gameObject.name.Equals("PageModal_Parent"))
		{
			PromotionController.instance.popupPromotionNotice.Close ();
		}

		if(pageModalType == PageModalType.FullScreen)
		{
			if (this.showDimBackground)
				this.ShowDimBackground ();
		}
		else if (pageModalType == PageModalType.HalfScreen)
		{
			if (this.showDimBackground)
				this.ShowDimBackground ();
		}

		UICameraActiveFalse ();
		// Invoke finds UICameraActiveTrue by name to re-enable input 0.5 s later, so renaming that
		// method leaves the camera off.
		this.Invoke ("UICameraActiveTrue", 0.5f);
		this.GetRootPanel ();
		this.SetPanelDepth (this.panel.depth);
	}

	public UIPanel GetRootPanel()
	{
		if (this.panel == null)
			this.panel = this.gameObject.AddComponent<UIPanel> ();
		
		return panel;
	}
	
	/// <summary>
	/// The root panel must already exist, so GetRootPanel has to run first. Child panels, inactive
	/// ones included, keep their relative order but are packed right above the root: with root 51
	/// and children at 3 and 1, they become 52 and 53.
	/// </summary>
	public void SetPanelDepth (int depth)
	{
		this.panelChilds.Clear ();
		this.gameObject.SetActive (true);

		this.panel.depth = depth;
		this.panelChilds.AddRange( this.GetComponentsInChildren<UIPanel> (true));
		this.panelChilds.Remove(this.panel);
		this.panelChilds.Sort((UIPanel x, UIPanel y) => x.depth.CompareTo(y.depth));

		for(int i = 0; i < this.panelChilds.Count; ++i)
		{
			if (!this.panelChilds[i].Equals(this.panel))
			{
				this.panelChilds[i].depth = depth + i + 1;
			}
		}
	}

	/// <summary>
	/// Reads the list built by the last SetPanelDepth: the highest child depth, else the root
	/// depth, or 0 before any panel exists.
	/// </summary>
	public int GetMaxDepth()
	{
		if (this.panel == null)
			return 0;
		
		if (this.panelChilds.Count > 0)
		{
			return this.panelChilds[this.panelChilds.Count-1].depth;
		}
		
		return this.panel.depth;
	}

	public virtual void HidePopup()
	{

	}

	public virtual void ClosePopup()
	{
		UICameraActiveFalse ();
		this.Invoke ("UICameraActiveTrue", 0.4f);

		PageModalController.Close (this);

		int openCount = PageModalController.GetTask ().GetOpenModalCount ();
		
		// The notice reopens only when it is not marked closed and at most one modal remains after
		// this close: either none, or one named PageModal_Parent. With two or more open, or one
		// other modal, nothing happens.
		if (!PritevioPlatform.GetCheckOpenPromotionNotice ().isClose)
		{
			if(openCount <= 1)
			{
				if(openCount == 1 && !PageModalController.GetTask().GetTopActivateModal().name.Equals("PageModal_Parent"))
				{}
				else 
				{
					PromotionController.instance.popupPromotionNotice.Open ();
				}
			}
		}
	}

	private void ShowDimBackground()
	{
		this.CreateDim ();
		this.dim.gameObject.SetActive (true);
	}

	public void UICameraActiveFalse()
	{
		PlatformUiCamera.Instance.UICameraSetActive (false);
	}
	private void UICameraActiveTrue()
	{
		PlatformUiCamera.Instance.UICameraSetActive (true);
	}

	/// <summary>
	/// Built once per modal: a black tiled 4x4 sprite at 0.7 alpha and depth -1 under the modal's
	/// widgets, with a BoxCollider so taps do not reach what lies behind.
	/// </summary>
	private void CreateDim()
	{
		if (this.dim != null)
			return;
		
		GameObject dimObject = new GameObject ();
		dimObject.name = "dim";

		this.dim = dimObject.AddComponent<UISprite> ();
		UIStretch stretch = dimObject.AddComponent<UIStretch> ();
		stretch.style = UIStretch.Style.Both;

		this.dim.atlas = Linker.mainAtlas;
		this.dim.color = this.DIM_COLOR;
		this.dim.alpha = DIM_ALPHA;
		this.dim.type = UIBasicSprite.Type.Tiled;
		this.dim.spriteName = "4x4";
		this.dim.depth = -1;
		this.dim.autoResizeBoxCollider = true;
		
		dimObject.transform.parent = this.transform;
		dimObject.transform.localScale = Vector3.one;
		dimObject.transform.localPosition = Vector3.zero;
		
		dimObject.AddComponent<BoxCollider> ();
	}
}
