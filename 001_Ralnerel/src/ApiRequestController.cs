/*
 * Sends API requests and handles their responses one at a time, in the order they were posted.
 * PostRequest starts the WWW at once and enqueues the request, but it starts WaitForRequest only
 * when the queue was empty. WaitForRequest waits, retries or gives up, then lets ApiTaskController
 * handle the head and chains to the next queued request. The head stays queued until it is
 * handled, which keeps a second waiter from starting. The class also shows and hides the progress
 * indicator and can spawn the offline mode controller.
 */
using UnityEngine;
using System.Collections;

public class ApiRequestController : MonoBehaviour {

	public GameObject offlineControllerPref;

	/// <summary>
	/// Static, so the offline controller is created only once across instances.
	/// </summary>
	public static OfflineModeController offlineController;

	float sumTime;

	ApiTaskController apiTaskController = new ApiTaskController ();

	public void InstantiateOfflineController(){

		if (offlineController == null){

			Debug.Log("offlineController instance");
			// Setting offline mode here also stops WaitForRequest from retrying.
			SystemGlobal.offlineMode = true;

			GameObject offlineControllerInstance = Instantiate(offlineControllerPref) as GameObject;
			offlineControllerInstance.transform.parent = this.transform;
			offlineControllerInstance.transform.localScale = Vector3.one;
			offlineControllerInstance.transform.localPosition = Vector3.zero;

			offlineController = offlineControllerInstance.GetComponent<OfflineModeController> ();
		}
	}



	public void PostRequest (BaseApiRequest baseApiData)
	{
		// The indicator appears only for the first request of a batch, not on the splash scene,
		// and not for the action log endpoint.
		if (ProgressIndicatorController.Instance != null && Application.loadedLevelName != "OBBEVO_SplashScene") {
        	if (apiTaskController.ApiTaskQueue.Count == 0)
            {
                if (ProgressIndicatorController.Instance != null && baseApiData.URL != ("https://api.eduservice.example/sen/action/log"))
                    ProgressIndicatorController.Instance.ShowProgressIndicator();
            }
		}

		WWW www = new WWW (baseApiData.URL, baseApiData.WWWForm);

       if (www==null)
        {
           

            Debug.LogError("www null !");
            return;
        }

        baseApiData.PlatformWWWObject.SetWWWData(www);

		apiTaskController.ApiTaskQueue.Enqueue (baseApiData);

		// A count of 1 means this request is the head; otherwise the running coroutine reaches it
		// later.
		if (apiTaskController.ApiTaskQueue.Count == 1) {
			StartCoroutine (WaitForRequest (baseApiData));
		}

	}

	IEnumerator WaitForRequest (BaseApiRequest apiData)
	{
		sumTime = 0.0f;
		WWW www = apiData.PlatformWWWObject.UnityWWW;

		ApiOptionData oData = apiData.ApiOptionData;

		// Time is summed from frame deltas, so a time_out of 10 waits about ten seconds of frames.
		while (!www.isDone && sumTime < oData.time_out) {
			sumTime += Time.deltaTime;
			yield return null;
		}

		if (sumTime > oData.time_out) {
			Debug.Log ("request timeover error");
			apiData.PlatformWWWObject.SetTimeOutError ();

			if (ProgressIndicatorController.Instance != null) {
								ProgressIndicatorController.Instance.DestroyImmediateProgressIndicator ();
			}
		}
			
		if (www.error == null && sumTime < oData.time_out) {
			apiTaskController.TaskAction ();
		} else {
			
			// Retries happen only while online. With retry_max_count 2 there are three attempts:
			// counts 1 and 0 retry, and -1 stops.
			if (!SystemGlobal.offlineMode && oData.retry) {
				
				oData.retry_max_count--;
				
				if (oData.retry_max_count >= 0) {
					
					www.Dispose ();
					// The new WWW also clears the time-out flag, and the request stays at the
					// head, so nothing chains here.
					apiData.PlatformWWWObject.SetWWWData (new WWW (apiData.URL, apiData.WWWForm));
					StartCoroutine (WaitForRequest (apiData));
					
					PDebug.TalrerenLog ("stop");
					
					yield break;
				}
			}
			
			PDebug.Log ("fail request : " + apiData.URL);
			
			// TaskAction still runs on failure, so the request parses as serverRequestFail and its
			// callbacks fire.
			apiTaskController.TaskAction ();
		}

		www.Dispose ();

		// Starts the wait for the request that is now at the head.
		if (apiTaskController.ApiTaskQueue.Count > 0) {
			StartCoroutine (WaitForRequest (apiTaskController.ApiTaskQueue.Peek ()));
		}

		if (apiTaskController.ApiTaskQueue.Count == 0
			&& ProgressIndicatorController.Instance != null) {
			ProgressIndicatorController.Instance.DestroyImmediateProgressIndicator ();
		}
	}
}
