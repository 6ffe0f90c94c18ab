/*
 * Shows a server-configured event popup made of an image and up to two buttons, whose text, color,
 * width, x position and action come from an EventPopupData. ResetView clears state and stores the
 * data. Only when the data's condition isn't "0" does it call RefreshView. RefreshView configures
 * the buttons, takes the image from ImageObjectPool or starts WebImageLoad to download it, and
 * lays out the buttons. Clicking a button either closes the popup or navigates through a static
 * callback. Both close paths call OpenEventPopup on the event popup controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupWebViewEvent : PopupComponent
{

    public delegate void deleOneButtonEvent(string a, string b);
    public delegate void deleTwoButtonEvent(string a, string b);

    public EventPopupData eventPopupData;
    public string imageId;
    public string url = string.Empty;
    public int defaultButtonSize = 128;
    public UIGrid buttonUiGrid;
    public UITexture uITexture;
    public GameObject[] buttonGobBundle;
    public UILabel[] buttonTextUIlabelBundle;
    public BoxCollider buttonClose;
    /// <summary>
    /// Default position for each button. SetButtonState keeps the y and z values here and replaces
    /// only x.
    /// </summary>
    public Vector3[] buttonDefaultPos;
    public GameObject progressIndicator;
    public GameObject progressIndicatorRootParent;
    public WebviewProgress webviewProgress;

    /// <summary>
    /// Texture downloaded by WebImageLoad, destroyed in OnDestroy.
    /// </summary>
    private Texture2D mTex = null;
    /// <summary>
    /// Action and detail tab of the left button; the fields prefixed rB hold the right button's.
    /// </summary>
    private string mainEvent;
    private string mainEventDetailTab;
    private string rBmainEvent;
    private string rBmainEventDetailTab;
    /// <summary>
    /// Set when a button's actionType is type_cancel, which makes clicking it just close the popup.
    /// </summary>
    private bool lBcancel = false;
    private bool rBcancel = false;

    /// <summary>
    /// Static, so shared by every instance. Initialization resets both to null.
    /// </summary>
    public static deleOneButtonEvent oneButtonCallBackResult;
    public static deleTwoButtonEvent twoButtonCallBackResult;

    public override void ShowPopup()
    {
        base.ShowPopup();
        PopupAnimationController.PopupAnimation(this.gameObject, 0.5f);
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        // Stops any running download before the controller is asked to open its event popup.
        StopCoroutine("WebImageLoad");
        PritevioPlatform.GetTableData().GetEventPopupDataController().OpenEventPopup();
    }

    public void RefreshView()
    {
        if (!string.IsNullOrEmpty(eventPopupData.imageUrl))
        {
        }
        url = eventPopupData.imageUrl;

        // With no buttons, all buttons are hidden and only the image is set up, so SetupButton and
        // the grid reposition are skipped.
        if (eventPopupData.GetButtonCount() == 0)
        {
            for (int i = 0; i < buttonGobBundle.Length; i++)
            {
                buttonGobBundle[i].SetActive(false);
            }
            if (!gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(true);
            }
            CheckImagePool(eventPopupData);
            return;
        }
        else
        {
            // The first button must be type_cancel or type_event. Any other type returns before
            // the popup is activated or the image is loaded.
            if (eventPopupData.buttonEventBundle[0].actionType == "type_cancel")
            {
                this.lBcancel = true;
                string stringKey = eventPopupData.buttonEventBundle[0].stringId;
                string stringId = PritevioPlatform.GetLocalizeManager().ReturnId(stringKey);
                buttonTextUIlabelBundle[0].text = stringId;
                SetButtonState(0, buttonGobBundle[0],
                    eventPopupData.buttonEventBundle[0].ParseColorStr(),
                    eventPopupData.buttonEventBundle[0].buttonSizeWidth,
                    eventPopupData.buttonEventBundle[0].buttonPosX);
            }
            else if (eventPopupData.buttonEventBundle[0].actionType == "type_event")
            {
                string stringKey = eventPopupData.buttonEventBundle[0].stringId;
                string stringId = PritevioPlatform.GetLocalizeManager().ReturnId(stringKey);
                buttonTextUIlabelBundle[0].text = stringId;
                this.mainEvent = eventPopupData.buttonEventBundle[0].action;
                this.mainEventDetailTab = eventPopupData.buttonEventBundle[0].actionDetail;
                SetButtonState(0, buttonGobBundle[0],
                    eventPopupData.buttonEventBundle[0].ParseColorStr(),
                    eventPopupData.buttonEventBundle[0].buttonSizeWidth,
                    eventPopupData.buttonEventBundle[0].buttonPosX);
            }
            else
            {
                return;
            }
        }

        // The second button is configured only when at least two buttons exist, following the same
        // rules as the first.
        if (eventPopupData.GetButtonCount() >= 2)
        {
            if (eventPopupData.buttonEventBundle[1].actionType == "type_cancel")
            {
                this.rBcancel = true;
                string stringKey = eventPopupData.buttonEventBundle[1].stringId;
                string stringId = PritevioPlatform.GetLocalizeManager().ReturnId(stringKey);
                buttonTextUIlabelBundle[1].text = stringId;
                SetButtonState(1, buttonGobBundle[1],
                    eventPopupData.buttonEventBundle[1].ParseColorStr(),
                    eventPopupData.buttonEventBundle[1].buttonSizeWidth,
                    eventPopupData.buttonEventBundle[1].buttonPosX);
            }
            else if (eventPopupData.buttonEventBundle[1].actionType == "type_event")
            {
                string stringKey = eventPopupData.buttonEventBundle[1].stringId;
                string stringId = PritevioPlatform.GetLocalizeManager().ReturnId(stringKey);
                buttonTextUIlabelBundle[1].text = stringId;

                this.rBmainEvent = eventPopupData.buttonEventBundle[1].action;
                this.rBmainEventDetailTab = eventPopupData.buttonEventBundle[1].actionDetail;
                SetButtonState(1, buttonGobBundle[1],
                    eventPopupData.buttonEventBundle[1].ParseColorStr(),
                    eventPopupData.buttonEventBundle[1].buttonSizeWidth,
                    eventPopupData.buttonEventBundle[1].buttonPosX);
            }
            else
            {
                return;
            }
        }
        // Activated before CheckImagePool because Unity can't start a coroutine on an inactive
        // object.
        if (!gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
        CheckImagePool(eventPopupData);
        SetupButton();
    }

    public void ResetView(EventPopupData pEventPopupData)
    {
        // Initialization runs before the new data is stored, since it sets eventPopupData to null.
        // When the data is null or its condition is "0", nothing is shown.
        Initialization();
        eventPopupData = pEventPopupData;
        if (IsCondition())
        {
            RefreshView();
        }
        else
        {

        }
    }

    /// <summary>
    /// For an event button, the stored popup data is cleared and the action is routed by the text
    /// before its first underscore. "purchase" goes to PurchaseProcess; any other prefix, or an
    /// action with no underscore, goes to GoToPage. For example, "purchase_100" yields "purchase".
    /// </summary>
    public void OnClickLeftButton()
    {
        if (this.lBcancel)
        {
            ClosePopup();
        }
        else
        {
            PritevioPlatform.GetTableData().GetEventPopupDataController().ClearEventPopupData();
            if (mainEvent.Contains("_"))
            {
                if (mainEvent.Remove(mainEvent.IndexOf("_")).Equals("purchase"))
                {
                    oneButtonCallBackResult = PurchaseProcess;
                }
                else
                {
                    oneButtonCallBackResult = GoToPage;
                }
            }
            else
            {
                oneButtonCallBackResult = GoToPage;
            }

            oneButtonCallBackResult(mainEvent, mainEventDetailTab);
            ClosePopup();
        }
    }

    /// <summary>
    /// Follows the same routing as OnClickLeftButton, using the right button's action.
    /// </summary>
    public void OnClickRightButton()
    {
        if (this.rBcancel)
        {
            ClosePopup();
        }
        else
        {
            PritevioPlatform.GetTableData().GetEventPopupDataController().ClearEventPopupData();
            if (rBmainEvent.Contains("_"))
            {
                if (rBmainEvent.Remove(rBmainEvent.IndexOf("_")).Equals("purchase"))
                {
                    twoButtonCallBackResult = PurchaseProcess;
                }
                else
                {
                    twoButtonCallBackResult = GoToPage;
                }
            }
            else
            {
                twoButtonCallBackResult = GoToPage;
            }

            twoButtonCallBackResult(rBmainEvent, rBmainEventDetailTab);
            ClosePopup();
        }
    }

    public static void GoToPage(string mainEvent, string mainEventDetailTab)
    {
        PritevioPlatform.GetPageSelector().GotoPage(mainEvent, mainEventDetailTab);
    }

    private void PurchaseProcess(string mainEvent, string mainEventDetailTab)
    {
        string itemCount = mainEvent.Substring(mainEvent.IndexOf("_") + 1);
    }

    /// <summary>
    /// Restores the default state: clears the data, texture, actions (detail tabs go back to "0"),
    /// callbacks and progress reference. It also resets both buttons to width 486 at x -337 and
    /// 337.
    /// </summary>
    private void Initialization()
    {
        lBcancel = false;
        rBcancel = false;
        eventPopupData = null;
        uITexture.mainTexture = null;
        imageId = string.Empty;
        url = string.Empty;
        mainEvent = string.Empty;
        mainEventDetailTab = "0";
        rBmainEvent = string.Empty;
        rBmainEventDetailTab = "0";
        oneButtonCallBackResult = null;
        twoButtonCallBackResult = null;
        webviewProgress = null;
        Color c = new Color(255, 255, 255, 255);
        SetButtonState(0, buttonGobBundle[0], c, 486, -337f);
        SetButtonState(1, buttonGobBundle[1], c, 486, 337f);
    }

    /// <summary>
    /// True only for non-null data whose condition is not "0".
    /// </summary>
    private bool IsCondition()
    {
        if (eventPopupData != null)
        {
            if (eventPopupData.condition == "0")
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Activates the first buttonCount buttons and resizes their colliders, hides the rest, then
    /// repositions the grid so the shown buttons are laid out.
    /// </summary>
    private void SetupButton()
    {
        int buttonCount = eventPopupData.GetButtonCount();
        for (int i = 0; i < buttonGobBundle.Length; i++)
        {
            if (i < buttonCount)
            {
                if (!buttonGobBundle[i].activeSelf)
                {
                    buttonGobBundle[i].SetActive(true);
                }
                buttonGobBundle[i].GetComponent<UISprite>().ResizeCollider();
            }
            else
            {
                buttonGobBundle[i].SetActive(false);
            }
        }
        buttonUiGrid.Reposition();

    }

    private void CheckImagePool(EventPopupData eventPopupData)
    {
        // An empty imgId leaves the image blank and starts no download.
        if (string.IsNullOrEmpty(eventPopupData.imgId)) return;

        imageId = eventPopupData.imgId;
        uITexture.mainTexture = Ralnerel.Util.ImageObjectPool.Get(eventPopupData.imgId);
        // On a pool miss, a progress indicator is added under its parent and the download starts
        // with the button count.
        if (uITexture.mainTexture == null)
        {
            GameObject progressIndicatorObj = Instantiate(progressIndicator) as GameObject;
            progressIndicatorObj.transform.parent = progressIndicatorRootParent.transform;
            progressIndicatorObj.transform.localScale = Vector3.one;
            webviewProgress = progressIndicatorObj.GetComponent<WebviewProgress>();
            StartCoroutine("WebImageLoad", eventPopupData.GetButtonCount());
        }
    }

    /// <summary>
    /// Downloads from url (the data's imageUrl) while the button and close colliders are disabled,
    /// polling once per frame until the request is done. On success, the texture is shown, the
    /// indicator removed, the colliders re-enabled and the texture pooled under imageId, so a later
    /// show skips the download. On error, the indicator is removed and WaitCloseView runs after one
    /// second.
    /// </summary>
    private IEnumerator WebImageLoad(int buttonCount)
    {

        if (buttonCount == 1)
        {
            buttonGobBundle[0].GetComponent<BoxCollider>().enabled = false;
        }
        else if (buttonCount == 2)
        {
            buttonGobBundle[0].GetComponent<BoxCollider>().enabled = false;
            buttonGobBundle[1].GetComponent<BoxCollider>().enabled = false;
        }

        buttonClose.enabled = false;

        this.mTex = null;
        WWW www = new WWW(url);

        do
        {
            yield return null;
        } while (!www.isDone);

        if (string.IsNullOrEmpty(www.error))
        {
            this.mTex = www.texture;
        }

        if (this.mTex != null)
        {
            UITexture ut = GetComponentInChildren<UITexture>();
            ut.mainTexture = this.mTex;
            if (www.error == null)
            {
                if (webviewProgress != null)
                {
                    Destroy(webviewProgress.transform.gameObject);
                }
                if (buttonCount == 1)
                {
                    buttonGobBundle[0].GetComponent<BoxCollider>().enabled = true;
                }else if(buttonCount == 2){
                    buttonGobBundle[0].GetComponent<BoxCollider>().enabled = true;
                    buttonGobBundle[1].GetComponent<BoxCollider>().enabled = true;
                }
                buttonClose.enabled = true;

                Ralnerel.Util.ImageObjectPool.Add(imageId, ut.mainTexture as Texture2D);
            }
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            if (webviewProgress != null)
            {
                Destroy(webviewProgress.transform.gameObject);
            }
            Invoke("WaitCloseView", 1.0f);
        }

        // Releases the request whether it succeeded or failed.
        www.Dispose();
    }

    /// <summary>
    /// Sets color and width only when a UISprite exists. x is replaced, while y and z come from
    /// buttonDefaultPos[buttonNum].
    /// </summary>
    public void SetButtonState(int buttonNum, GameObject gob, Color color, int buttonSize, float buttonPositionX)
    {
        if (gob.GetComponent<UISprite>() != null)
        {
            gob.GetComponent<UISprite>().color = color;
        }
        Vector3 scalePos = new Vector3(buttonPositionX, buttonDefaultPos[buttonNum].y, buttonDefaultPos[buttonNum].z);
        gob.transform.localPosition = scalePos;
        if (gob.GetComponent<UISprite>() != null)
        {
            gob.GetComponent<UISprite>().width = buttonSize;
        }
    }

    /// <summary>
    /// Repeats ClosePopup's steps; it is reached through Invoke after a failed download.
    /// </summary>
    private void WaitCloseView()
    {
        base.ClosePopup();
        StopCoroutine("WebImageLoad");
        PritevioPlatform.GetTableData().GetEventPopupDataController().OpenEventPopup();
    }

    /// <summary>
    /// Destroys the downloaded texture, then resets state, including the static callbacks.
    /// </summary>
    private void OnDestroy()
    {
        if (mTex != null)
        {
            Destroy(mTex);
        }
        Initialization();
    }
}
