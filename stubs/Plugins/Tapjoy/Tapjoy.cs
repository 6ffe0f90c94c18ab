// Stand-in for the Tapjoy analytics SDK (namespace TapjoyUnity): connecting succeeds locally, answered in the next frame as
// the SDK answers; events are kept and logged, never sent.
using System.Collections.Generic;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();

		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;

		/// <summary>The events tracked so far, one line each.</summary>
		public static readonly List<string> TrackedEvents = new List<string>();

		private static bool connected;
		private static string userId;
		private static string appDataVersion;
		private static readonly Dictionary<int, string> cohorts = new Dictionary<int, string>();

		public static bool IsConnected
		{
			get { return connected; }
		}

		public static void SetDebugEnabled(bool enable) { }

		/// <summary>The answer comes in a later frame, from an object of the SDK's own.</summary>
		public static void Connect(string sdkKey)
		{
			UnityEngine.GameObject go = new UnityEngine.GameObject("TapjoyConnect");
			UnityEngine.Object.DontDestroyOnLoad(go);
			go.AddComponent<TapjoyConnectReply>();
		}

		internal static void Connected()
		{
			connected = true;
			if (OnConnectSuccess != null) OnConnectSuccess();
		}

		public static void SetUserID(string id)
		{
			userId = id;
		}

		public static void SetUserCohortVariable(int index, string value)
		{
			cohorts[index] = value;
		}

		public static void SetAppDataVersion(string version)
		{
			appDataVersion = version;
		}

		public static void TrackEvent(string category, string name, string parameter1 = null, string parameter2 = null, long value = 0)
		{
			Keep("event " + category + " / " + name + " / " + parameter1 + " / " + parameter2 + " / " + value);
		}

		public static void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null)
		{
			Keep("purchase google " + skuDetails);
		}

		public static void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId = null)
		{
			Keep("purchase apple " + productId);
		}

		private static void Keep(string line)
		{
			TrackedEvents.Add(line);
			UnityEngine.Debug.Log("Tapjoy (stand-in, not sent): " + line);
		}
	}

	class TapjoyConnectReply : UnityEngine.MonoBehaviour
	{
		void Start()
		{
			Tapjoy.Connected();
			Destroy(gameObject);
		}
	}
}
