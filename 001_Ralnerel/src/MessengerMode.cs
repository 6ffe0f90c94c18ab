/// <summary>
/// Two modes saying whether a messenger requires a listener or not.
/// </summary>
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER	
}
