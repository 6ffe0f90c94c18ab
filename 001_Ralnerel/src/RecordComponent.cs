/*
 * Records the child's voice: enabling it opens the microphone and starts the recording, which
 * runs at most maxRecordTime seconds; recordTime is how long it has run. EndRecord stops it and
 * closes the microphone; switching the object off does the same.
 */
using UnityEngine;

public class RecordComponent : MonoBehaviour {

	public float maxRecordTime = 10.0f;
	public float recordTime = 0.0f;

	bool isRecording = false;

	void OnEnable()
	{
		recordTime = 0.0f;
		if(!isRecording)
		{
			isRecording = true;
			MicDevice.Open();
		}
	}

	void Update()
	{
		if(!isRecording)
			return;

		recordTime += Time.deltaTime;
		if(recordTime >= maxRecordTime)
			EndRecord();
	}

	public void EndRecord()
	{
		if(isRecording)
		{
			isRecording = false;
			MicDevice.Close();
		}
	}

	void OnDisable()
	{
		EndRecord();
	}
}
