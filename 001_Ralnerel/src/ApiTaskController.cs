/*
 * Holds the request queue and handles its head: success check, parse, callbacks, cleanup, then
 * dequeue. Dequeue comes last so the head stays queued while it is being handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApiTaskController {

	Queue<BaseApiRequest> apiTaskQueue = new Queue<BaseApiRequest> ();

	public Queue<BaseApiRequest> ApiTaskQueue {
		get {
			return apiTaskQueue; 
		}
	}

	public void TaskAction ()
	{

		if (apiTaskQueue.Count == 0) {
			PDebug.Log ("작업목록이 비어있습니다.");
			return;
		}

		BaseApiRequest task = apiTaskQueue.Peek ();

		bool requestResult = task.PlatformWWWObject.IsSuccess ();

		if (!requestResult) {
			PDebug.Log("task.URL : " + task.URL);
		}

		task.Parsing ();

		task.Invoke ();

		task.Dispose ();

		apiTaskQueue.Dequeue ();

		PDebug.TalrerenLog ("end event");

	}
}
