// Stand-in for the Google Analytics plug-in's custom dimension set: keeps the dimensions given.
using System.Collections.Generic;

public class GACustomDimensionDataSet
{
	private readonly SortedDictionary<int, string> dimensions = new SortedDictionary<int, string>();

	public void AddDimension(int index, string value)
	{
		dimensions[index] = value;
	}

	public override string ToString()
	{
		List<string> parts = new List<string>();
		foreach (KeyValuePair<int, string> pair in dimensions) parts.Add("cd" + pair.Key + "=" + pair.Value);
		return "[" + string.Join(", ", parts.ToArray()) + "]";
	}
}
