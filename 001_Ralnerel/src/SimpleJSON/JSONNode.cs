using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// JSON 노드.
	/// A bare JSONNode holds no value: it is what a missing key, an index out of range or a JSON null gives.
	/// It compares equal to null, its Value is empty and it writes itself as null.
	/// JSONClass (object), JSONArray (array) and JSONData (string, number, true/false) derive from it.
	/// </summary>
	public class JSONNode
	{
		public virtual JSONNode this[int index]
		{
			get { return new JSONNode(); }
			set { }
		}

		public virtual JSONNode this[string key]
		{
			get { return new JSONNode(); }
			set { }
		}

		public virtual string Value
		{
			get { return string.Empty; }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual void Add(string key, JSONNode item)
		{
		}

		/// <summary>True for the bare node that holds no value.</summary>
		protected bool IsEmptyNode
		{
			get { return GetType() == typeof(JSONNode); }
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append("null");
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null)
			{
				return (object)a == null || a.IsEmptyNode;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public static implicit operator JSONNode(string s)
		{
			if (s == null)
			{
				return new JSONNode();
			}
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			if (d == null)
			{
				return null;
			}
			return d.Value;
		}

		#region Writer
		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ')
					{
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						sb.Append(c);
					}
					break;
				}
			}
			sb.Append('"');
		}
		#endregion

		#region Parser
		/// <summary>
		/// Reads JSON text. Empty text gives the bare node; text that is not JSON throws a FormatException.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null || aJSON.Trim().Length == 0)
			{
				return new JSONNode();
			}

			int pos = 0;
			JSONNode node = ParseValue(aJSON, ref pos);
			SkipWhite(aJSON, ref pos);
			if (pos != aJSON.Length)
			{
				throw Error(aJSON, pos, "end of text");
			}
			return node;
		}

		static JSONNode ParseValue(string s, ref int pos)
		{
			SkipWhite(s, ref pos);
			if (pos >= s.Length)
			{
				throw Error(s, pos, "a value");
			}

			char c = s[pos];
			if (c == '{')
			{
				JSONClass obj = new JSONClass();
				pos++;
				SkipWhite(s, ref pos);
				if (pos < s.Length && s[pos] == '}')
				{
					pos++;
					return obj;
				}
				while (true)
				{
					SkipWhite(s, ref pos);
					if (pos >= s.Length || s[pos] != '"')
					{
						throw Error(s, pos, "a key");
					}
					string key = ParseString(s, ref pos);
					SkipWhite(s, ref pos);
					Expect(s, ref pos, ':');
					obj[key] = ParseValue(s, ref pos);
					SkipWhite(s, ref pos);
					if (pos < s.Length && s[pos] == ',')
					{
						pos++;
						continue;
					}
					Expect(s, ref pos, '}');
					return obj;
				}
			}
			if (c == '[')
			{
				JSONArray arr = new JSONArray();
				pos++;
				SkipWhite(s, ref pos);
				if (pos < s.Length && s[pos] == ']')
				{
					pos++;
					return arr;
				}
				while (true)
				{
					arr.Add(null, ParseValue(s, ref pos));
					SkipWhite(s, ref pos);
					if (pos < s.Length && s[pos] == ',')
					{
						pos++;
						continue;
					}
					Expect(s, ref pos, ']');
					return arr;
				}
			}
			if (c == '"')
			{
				return new JSONData(ParseString(s, ref pos));
			}
			if (Word(s, ref pos, "true"))
			{
				return new JSONData(true);
			}
			if (Word(s, ref pos, "false"))
			{
				return new JSONData(false);
			}
			if (Word(s, ref pos, "null"))
			{
				return new JSONNode();
			}

			int start = pos;
			if (pos < s.Length && (s[pos] == '-' || s[pos] == '+'))
			{
				pos++;
			}
			while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.' || s[pos] == 'e' || s[pos] == 'E' || s[pos] == '-' || s[pos] == '+'))
			{
				pos++;
			}
			string number = s.Substring(start, pos - start);
			double check;
			if (number.Length == 0 || !double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out check))
			{
				throw Error(s, start, "a value");
			}
			return JSONData.Number(number);
		}

		static string ParseString(string s, ref int pos)
		{
			pos++;	// opening quote
			StringBuilder sb = new StringBuilder();
			while (pos < s.Length)
			{
				char c = s[pos++];
				if (c == '"')
				{
					return sb.ToString();
				}
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (pos >= s.Length)
				{
					break;
				}
				char e = s[pos++];
				switch (e)
				{
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'u':
					if (pos + 4 > s.Length)
					{
						throw Error(s, pos, "four hex digits");
					}
					sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					pos += 4;
					break;
				default: sb.Append(e); break;	// \" \\ \/
				}
			}
			throw Error(s, pos, "closing quote");
		}

		static bool Word(string s, ref int pos, string word)
		{
			if (string.CompareOrdinal(s, pos, word, 0, word.Length) == 0)
			{
				pos += word.Length;
				return true;
			}
			return false;
		}

		static void Expect(string s, ref int pos, char c)
		{
			if (pos >= s.Length || s[pos] != c)
			{
				throw Error(s, pos, "'" + c + "'");
			}
			pos++;
		}

		static void SkipWhite(string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos]))
			{
				pos++;
			}
		}

		static FormatException Error(string s, int pos, string expected)
		{
			return new FormatException("JSON: " + expected + " expected at " + pos + " of " + s.Length);
		}
		#endregion
	}
}
