/*
 * Displays a modal alert that has either a lone body text or a title with a body, and either one
 * center button or a left and right pair. Each Show overload toggles the matching labels and
 * buttons, stores the callbacks and takes the atlas from the visible button's sprite. ShowPopup
 * then wraps this object in a new container with its own UIPanel, grows it in with a tween and
 * puts a dimming touch blocker behind it. A button press plays a sound, runs its callback and then
 * calls Close, which destroys the container together with this popup. SetDepth only takes effect
 * when called before Show, because the depth is read when the panel is built.
 */
using UnityEngine;

public class AlertPopup : MonoBehaviour {

	/// <summary>
	/// Close compares the parent's name to this string to tell whether ShowPopup has wrapped the
	/// popup; any other parent makes Close do nothing.
	/// </summary>
	private const string CONTAINER_NAME = "Alertpopup Container";
	private Color COLOR_POSITIVE = new Color(67.0f / 255.0f, 74.0f / 255.0f, 84.0f / 255.0f);
	private Color COLOR_NEGATIVE = new Color(101.0f / 255.0f, 109.0f / 255.0f, 120.0f / 255.0f);
	private Color COLOR_POSITIVE1 = new Color(67.0f / 255.0f, 74.0f / 255.0f, 84.0f / 255.0f);
	public delegate void OnSubmitCallback();
	
	/// <summary>
	/// onConfirmButton1 serves both the left and the center button; onConfirmButton2 serves only
	/// the right one. Close and OnDestroy set both to null.
	/// </summary>
	public OnSubmitCallback onConfirmButton1;
	public OnSubmitCallback onConfirmButton2;
	/// <summary>
	/// Fixed slots: index 0 is the left button, 1 the right and 2 the center. Each button's
	/// GameObject is taken as its label's parent, so the prefab must keep each label directly under
	/// its button.
	/// </summary>
	public UILabel[] buttonLabels;
	public UILabel titleTextLabel;
	public UILabel singleBodyTextLabel;
	public UILabel titleTypeBodyTextLabel;
	public GameObject xBtn;
	GameObject inputBlock = null;
	/// <summary>
	/// Copied from the shown button's sprite on each Show. CreateInputBlock draws the blocker with
	/// it and skips the blocker when it is null.
	/// </summary>
	private UIAtlas atlas;
	private int depth;

	/// <summary>
	/// When true, taps on the dimmed background are ignored. Close resets it to false.
	/// </summary>
	private bool preventEasyClose = false;
		
	public void Show(string bodyText, string leftButtonTitle, string rightButtonTitle, OnSubmitCallback onLeftButtonSubmit, OnSubmitCallback onRightButtonSubmit)
	{
		this.ChangeSingleBodyType ();
		
		this.GetCenterButton ().SetActive (false);
		this.GetLeftButton ().SetActive (true);
		this.GetRightButton ().SetActive (true);

		this.onConfirmButton1 = onLeftButtonSubmit;
		this.onConfirmButton2 = onRightButtonSubmit;
		this.singleBodyTextLabel.text = bodyText;

		this.GetLeftButtonLabel().text  = leftButtonTitle;
		this.GetRightButtonLabel().text  = rightButtonTitle;

		this.atlas = this.GetLeftButtonSprite ().atlas;
		this.ShowPopup ();
	}
	
	/// <summary>
	/// Sets no callback, so the center button runs whatever onConfirmButton1 already holds (null on
	/// a fresh instance) and then closes. The label falls back to fixed English text when no
	/// localize manager exists.
	/// </summary>
	public void Show(string bodyText)
	{
		this.ChangeSingleBodyType ();
		
		this.GetCenterButton ().SetActive (true);
		this.GetLeftButton ().SetActive (false);
		this.GetRightButton ().SetActive (false);

		this.singleBodyTextLabel.text = bodyText;
		if(PritevioPlatform.GetLocalizeManager () != null)
		{
			this.GetCenterButtonLabel().text = PritevioPlatform.GetLocalizeManager ().ReturnId ("btn_confirm");
		}
		else
		{
			this.GetCenterButtonLabel().text = "Confirm";
		}
		this.atlas = this.GetCenterButtonSprite ().atlas;
		
		this.ShowPopup ();
	}
	
	public void Show(string bodyText, string centerButtonTitle, OnSubmitCallback onButtonSubmit)
	{
		this.ChangeSingleBodyType ();
		
		this.GetCenterButton ().SetActive (true);
		this.GetLeftButton ().SetActive (false);
		this.GetRightButton ().SetActive (false);
		
		this.GetCenterButtonLabel().text  = centerButtonTitle;
		this.singleBodyTextLabel.text = bodyText;
		
		this.onConfirmButton1 = onButtonSubmit;
		
		this.atlas = this.GetCenterButtonSprite ().atlas;
		
		this.ShowPopup ();
	}
	
	public void Show(string titleText, string bodyText, string centerButtonTitle, OnSubmitCallback onButtonSubmit)
	{
		this.ChangeTitleBodyType ();
		
		this.GetCenterButton ().SetActive (true);
		this.GetLeftButton ().SetActive (false);
		this.GetRightButton ().SetActive (false);

		this.titleTextLabel.text = titleText;
		this.titleTypeBodyTextLabel.text = bodyText;
		this.GetCenterButtonLabel().text  = centerButtonTitle;

		this.onConfirmButton1 = onButtonSubmit;
		
		this.atlas = this.GetCenterButtonSprite ().atlas;
		
		this.ShowPopup ();
	}

	
	public void Show(string titleText, string bodyText, string leftButtonTitle, string rightButtonTitle, OnSubmitCallback onLeftButtonSubmit, OnSubmitCallback onRightButtonSubmit)
	{
		this.ChangeTitleBodyType ();
		
		this.GetCenterButton ().SetActive (false);
		this.GetLeftButton ().SetActive (true);
		this.GetRightButton ().SetActive (true);

		this.titleTextLabel.text = titleText;
		this.titleTypeBodyTextLabel.text = bodyText;
		this.onConfirmButton1 = onLeftButtonSubmit;
		this.onConfirmButton2 = onRightButtonSubmit;

		this.GetLeftButtonLabel().text  = leftButtonTitle;
		this.GetRightButtonLabel().text  = rightButtonTitle;

		this.atlas = this.GetLeftButtonSprite ().atlas;
		this.ShowPopup ();
	}
	
	/// <summary>
	/// Also hides the close button, so only the popup's own buttons can dismiss it. It works even
	/// after Show, because OnTapBackground checks the flag on each tap.
	/// </summary>
	public void PreventEasyClose()
	{
		this.preventEasyClose = true;
		this.xBtn.SetActive (false);
	}

	public void SetDepth (int depth)
	{
		this.depth = depth;
	}

	void OnDestroy()
	{
		this.ReleaseDelegateCallback ();
	}

	/// <summary>
	/// The callback runs before Close, so it still sees the popup inside its container; Close then
	/// clears both callbacks.
	/// </summary>
	public void OnSelectLeftButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		if (this.onConfirmButton1 != null)
			this.onConfirmButton1 ();
		
		this.Close ();
	}
	public void OnSelectRightButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		if (this.onConfirmButton2 != null) {
			this.onConfirmButton2 ();
		}

		this.Close ();
	}
	public void OnSelectCenterButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		if (this.onConfirmButton1 != null)
			this.onConfirmButton1 ();

		this.Close ();
	}
	
	/// <summary>
	/// The container is placed under this popup's old parent before the popup moves inside it. That
	/// keeps the popup's place in the hierarchy and lets Close find the container as its direct
	/// parent. Scale starts at zero so the easeOutBack tween grows it to full size in 0.4 seconds
	/// with a slight overshoot.
	/// </summary>
	private void ShowPopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("05_Notice_alert");
		GameObject container = new GameObject();
		container.layer = GlobalPopupLayer.GetGameObjectLayer ();
		container.name = CONTAINER_NAME;
		container.transform.parent = this.gameObject.transform.parent;
		
		this.gameObject.transform.parent = container.transform;
		container.transform.localScale = Vector3.one;
		container.transform.localPosition = Vector3.zero;
		
		this.gameObject.transform.localScale = Vector3.zero;
		this.gameObject.transform.localPosition = Vector3.zero;

		UIPanel panel = container.AddComponent<UIPanel> ();
		panel.depth = this.depth;

		iTween.ScaleTo(
			this.gameObject, 
			iTween.Hash(
			"x", 1,
			"y", 1,
			"time", 0.4f,
			"easetype", iTween.EaseType.easeOutBack));
		this.gameObject.SetActive(true);

		this.CreateInputBlock (container.transform);
	}
	
	public void OnTapBackground()
	{
		if (this.preventEasyClose)
			return;
		
		this.Close ();
	}

	public void SelectClose()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		this.Close ();
	}

	/// <summary>
	/// DestroyImmediate removes the container and, as its child, this popup's GameObject in the
	/// same call. Nothing run after Close should expect the popup to still exist.
	/// </summary>
	public void Close()
	{
		GameObject container = this.transform.parent.gameObject;
		
		if (container.name != CONTAINER_NAME)
			return;

		GameObject.DestroyImmediate (container);
		
		this.ReleaseDelegateCallback ();
		this.preventEasyClose = false;

	}

	private UISprite GetLeftButtonSprite()
	{
		return this.GetLeftButton ().GetComponentInChildren<UISprite> ();
	}

	private UISprite GetCenterButtonSprite()
	{
		return this.GetCenterButton ().GetComponentInChildren<UISprite> ();
	}

	private UISprite GetRightButtonSprite()
	{
		return this.GetRightButton ().GetComponentInChildren<UISprite> ();
	}

	private UILabel GetLeftButtonLabel()
	{
		return this.buttonLabels[0];
	}

	private UILabel GetCenterButtonLabel()
	{
		return this.buttonLabels[2];
	}

	private UILabel GetRightButtonLabel()
	{
		return this.buttonLabels[1];
	}

	private GameObject GetLeftButton()
	{
		return this.buttonLabels[0].transform.parent.gameObject;
	}
	
	private GameObject GetCenterButton()
	{
		return this.buttonLabels[2].transform.parent.gameObject;
	}
	
	private GameObject GetRightButton()
	{
		return this.buttonLabels[1].transform.parent.gameObject;
	}
	
	private void ReleaseDelegateCallback()
	{
		this.onConfirmButton1 = null;
		this.onConfirmButton2 = null;
	}
		
	/// <summary>
	/// The blocker is a black 4x4 sprite at 40% alpha, stretched over the container and placed at
	/// depth -5 under the popup's widgets. Its collider catches taps on everything behind the popup
	/// and sends them to OnTapBackground by method name. Renaming that method breaks background
	/// closing without a compile error.
	/// </summary>
	private void CreateInputBlock(Transform parentTrans)
	{
		if (inputBlock != null)
			return;
		
		if (this.atlas == null)
			return;
		
		UISprite blockSprite = NGUITools.AddSprite (parentTrans.gameObject, this.atlas, "4x4");
		blockSprite.color = Color.black;
		blockSprite.alpha = 0.4f;
		blockSprite.depth = -5;
		
		UIStretch stretch = blockSprite.gameObject.AddComponent<UIStretch> ();
		stretch.style = UIStretch.Style.Both;
		stretch.container = parentTrans.gameObject;
		
		this.inputBlock = blockSprite.gameObject;
		
		NGUITools.AddWidgetCollider (blockSprite.gameObject);
		UIEventTrigger trigger = blockSprite.gameObject.AddComponent<UIEventTrigger> ();
		trigger.onClick.Add (new EventDelegate(this, "OnTapBackground"));
	}
	
	/// <summary>
	/// Single-body layouts show only singleBodyTextLabel; ChangeTitleBodyType shows the title and
	/// its own body label instead.
	/// </summary>
	private void ChangeSingleBodyType()
	{
		this.singleBodyTextLabel.gameObject.SetActive (true);
		this.titleTypeBodyTextLabel.gameObject.SetActive (false);
		this.titleTextLabel.gameObject.SetActive (false);
	}
	
	private void ChangeTitleBodyType()
	{
		this.singleBodyTextLabel.gameObject.SetActive (false);
		this.titleTypeBodyTextLabel.gameObject.SetActive (true);
		this.titleTextLabel.gameObject.SetActive (true);
	}
	

	
}
