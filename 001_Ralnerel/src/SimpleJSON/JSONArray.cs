using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// JSON 배열. Setting an index past the end appends the item.
	/// </summary>
	public class JSONArray : JSONNode
	{
		private List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= list.Count)
				{
					return new JSONNode();
				}
				return list[aIndex];
			}
			set
			{
				if (aIndex < 0 || aIndex >= list.Count)
				{
					list.Add(value ?? new JSONNode());
				}
				else
				{
					list[aIndex] = value ?? new JSONNode();
				}
			}
		}

		public override int Count
		{
			get { return list.Count; }
		}

		/// <summary>Appends the item (an array has no keys).</summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			list.Add(aItem ?? new JSONNode());
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				list[i].Write(sb);
			}
			sb.Append(']');
		}
	}
}
