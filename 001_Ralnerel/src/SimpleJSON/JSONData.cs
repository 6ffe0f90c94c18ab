using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// JSON 값 (문자열, 숫자, true/false).
	/// Value gives the text of the value: a string unescaped, a number as written, true/false in lower case.
	/// </summary>
	public class JSONData : JSONNode
	{
		private string data;
		private JSONBinaryTag tag;

		public JSONData(string aData)
		{
			data = aData;
			tag = JSONBinaryTag.Value;
		}

		public JSONData(bool aData)
		{
			data = aData ? "true" : "false";
			tag = JSONBinaryTag.BoolValue;
		}

		internal static JSONData Number(string aNumber)
		{
			JSONData d = new JSONData(aNumber);
			d.tag = JSONBinaryTag.DoubleValue;
			return d;
		}

		public override string Value
		{
			get { return data; }
		}

		internal override void Write(StringBuilder sb)
		{
			if (tag == JSONBinaryTag.Value)
			{
				WriteString(sb, data);
			}
			else
			{
				sb.Append(data);
			}
		}
	}
}
