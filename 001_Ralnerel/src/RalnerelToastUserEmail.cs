/*
 * A login toast that shows either a localized guest message or the user's email, underlined and
 * placed into a localized login template. ResetView stores the email and redraws. ShowView
 * broadcasts OnLogin and starts a half-second wait coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class RalnerelToastUserEmail : RalnerelToastView
{
    public UILabel uILabel;
    private string userEmail = string.Empty;

    public override void ShowView()
    {
        base.ShowView();

        Messenger.Broadcast("OnLogin");
        StartCoroutine("WaitLodingScene");
    }

    public override void CloseView()
    {
        base.CloseView();
    }

    public override void RefreshView()
    {
        if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
        {		
            string content = PritevioPlatform.GetLocalizeManager().ReturnId("Loginfo__guest_msg");
            uILabel.text = content;
        }
        else
        {
            // The email goes into the label first because EmailTransform reads it back from the
            // label.
            uILabel.text = userEmail;
            EmailTransform();
        }
    }

    public void ResetView(string email)
    {
        userEmail = email;
        RefreshView();
    }

    /// <summary>
    /// Wraps the current label text in NGUI [u][/u] underline tags and puts it in place of [p0] in
    /// the alert_login template.
    /// </summary>
    private void EmailTransform()
    {
        string underBarEmail = "[u]" + uILabel.text + "[/u]";
        string transformEmailText = PritevioPlatform.GetLocalizeManager().ReturnId("alert_login");
        uILabel.text = transformEmailText.Replace("[p0]", underBarEmail);
    }

    IEnumerator WaitLodingScene()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
