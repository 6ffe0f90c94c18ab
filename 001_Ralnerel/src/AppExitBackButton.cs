/*
 * Listens for the Escape key and toggles an app-exit confirmation popup. On the first release it
 * saves the UI camera state, turns the system UI camera on and shows the popup. Once a popup is
 * held, later releases call Close on it instead. The popup's two callbacks either restore the
 * saved camera state or quit the application.
 */
using UnityEngine;

public class AppExitBackButton : MonoBehaviour {
    private AlertPopup alertPopup;

    /// <summary>
    /// Captured just before the popup opens so the camera can be put back as it was.
    /// </summary>
    private bool lastCameraStateValue;
    private bool lastNomalCameraControll;

    void Update ()
    {
		// GetKeyUp reports the release once, so a held key doesn't keep opening popups.
		if (Input.GetKeyUp (KeyCode.Escape))
        {
            if(alertPopup == null)
            {
                StartTaskPlatformCameraState();

                alertPopup = AlertPopupController.GetAlertPopup();

                // The two callbacks follow the two button labels: one restores the saved camera
                // state, the other quits the app.
                alertPopup.Show
                (
                    PritevioPlatform.GetLocalizeManager().ReturnId("Alert_appfinish"),
                    PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel"),
                    PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm"),
                    EndTaskStateTaskPlatformCameraState,
                    AppExit
                );

            }
            else if (alertPopup != null)
            {
                alertPopup.Close();
            }
        }
    }

    /// <summary>
    /// Must run before the popup is shown: it records both camera flags, then calls
    /// SystemUICameraSetActive(true, false).
    /// </summary>
    void StartTaskPlatformCameraState()
    {
        lastCameraStateValue = PlatformUiCamera.Instance.IsCameraActiveState();
        lastNomalCameraControll = PlatformUiCamera.Instance.IsNomalCameraControl();

        PlatformUiCamera.Instance.SystemUICameraSetActive(true, false);
    }

    /// <summary>
    /// Passes back exactly the two flags that StartTaskPlatformCameraState recorded.
    /// </summary>
    void EndTaskStateTaskPlatformCameraState()
    {
        PlatformUiCamera.Instance.SystemUICameraSetActive(lastCameraStateValue, lastNomalCameraControll);
    }

    private void AppExit()
    {
        Ralnerel.RalnerelApplicationContext.AppQuit();
    }
}
