/// <summary>
/// Download states: waiting, active and paused, then finished, failed or cancelled.
/// </summary>
public enum StoreKitDownloadState {
	Waiting,
	Active,
	Paused,
	Finished,
	Failed,
	Cancelled,
}
