namespace SimpleJSON
{
	/// <summary>
	/// JSON 텍스트 읽기.
	/// </summary>
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
