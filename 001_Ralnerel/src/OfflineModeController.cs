/*
 * Once offline checking is switched on, watches each frame for the network to come back. It then
 * offers a popup once, and confirming it leaves offline mode and reloads the splash scene.
 */
using UnityEngine;

public class OfflineModeController : MonoBehaviour
{

	public bool openPopup;

	/// <summary>
	/// Static so that other code can switch checking on; it is reset when this object is destroyed.
	/// </summary>
	public static bool startOffSystem;

	void OnDestroy()
	{
		startOffSystem = false;
	}

	void Update ()
	{
		CheckNetwork ();
	}

	void CheckNetwork()
    {
		if (startOffSystem)
		{
			// While an escape attempt is pending, it only raises the forced offline flag.
			if (SystemGlobal.tryEscapeOfflineMode)
			{
				SystemGlobal.pritevioServerErrorforceOfflineMode = true;

				return;
			}

			// openPopup keeps the popup from reopening every frame.
			if (!openPopup &&
				Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
			{
				openPopup = true;

				string networkError = PritevioPlatform.GetLocalizeManager().ReturnId( "restart_network_re" );
				string networkConfirm = PritevioPlatform.GetLocalizeManager().ReturnId( "Btn_confirm" );
				
				AlertPopup popup = AlertPopupController.GetAlertPopup();
				popup.PreventEasyClose();
				popup.Show(networkError, networkConfirm, ChangeOnlineMode);
			}

		}
	}

	void StayOfflineMode()
	{
		openPopup = true;
	}

	void ChangeOnlineMode()
	{
		AlertPopup popup = AlertPopupController.GetAlertPopup();
		popup.Close();

		SystemGlobal.firstMainLanding = true;
		SystemGlobal.tryEscapeOfflineMode = true;
		SystemGlobal.offlineMode = false;
		
		Application.LoadLevel ("OBBEVO_SplashScene");
		
		DestroyObject(gameObject);
	}
}
