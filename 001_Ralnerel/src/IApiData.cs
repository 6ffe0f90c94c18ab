/// <summary>
/// Contract for an API request object that takes a URL and parameters, parses, invokes and is
/// disposed.
/// </summary>
public interface IApiData
{
	void SetUrl(string url);
	
	void AddParameter();
	
	void Parsing();
	
	void Invoke();
	
	void Dispose();
}
