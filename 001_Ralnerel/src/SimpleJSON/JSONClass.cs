using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// JSON 오브젝트. Keys keep the order in which they were added.
	/// </summary>
	public class JSONClass : JSONNode
	{
		private List<string> keys = new List<string>();
		private Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				if (aKey != null && dict.TryGetValue(aKey, out node))
				{
					return node;
				}
				return new JSONNode();
			}
			set
			{
				Add(aKey, value);
			}
		}

		/// <summary>The value at that place in key order.</summary>
		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= keys.Count)
				{
					return new JSONNode();
				}
				return dict[keys[aIndex]];
			}
			set
			{
				if (aIndex >= 0 && aIndex < keys.Count)
				{
					dict[keys[aIndex]] = value ?? new JSONNode();
				}
			}
		}

		public override int Count
		{
			get { return keys.Count; }
		}

		/// <summary>Adds the key, or replaces its value when the key is there already.</summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			if (aKey == null)
			{
				return;
			}
			if (dict.ContainsKey(aKey) == false)
			{
				keys.Add(aKey);
			}
			dict[aKey] = aItem ?? new JSONNode();
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < keys.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				WriteString(sb, keys[i]);
				sb.Append(':');
				dict[keys[i]].Write(sb);
			}
			sb.Append('}');
		}
	}
}
