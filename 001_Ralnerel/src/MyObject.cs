/// <summary>
/// Holds one episode entry for the XML list: an integer ID and a name.
/// </summary>
public class MyObject
{
	public int myID;

	public string epName { get; private set; }

	public MyObject()
	{
	}

	public MyObject(int i, string ep)
	{
		myID = i;
		epName = ep;
	}
}
