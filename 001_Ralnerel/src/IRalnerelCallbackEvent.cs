public interface IRalnerelCallbackEvent
{
	/// <summary>
	/// Setup the specified adapter.
	/// </summary>
	/// <param name="adapter">Adapter.</param>
	void Setup (RalnerelCallbackAdapter adapter);

	/// <summary>
	/// Starts the call.
	/// </summary>
	void StartCall ();
	
	/// <summary>
	/// Ends the call.
	/// </summary>
	void EndCall ();

	/// <summary>
	/// Disposs the call.
	/// </summary>
	void DispossCall ();
}
