// Stand-in for the app's backend: the fields of a form POST (url-encoded, or multipart with file parts) as the client's WWWForm sends them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

namespace Server
{
	public class FormData
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		/// <summary>The text of a field, "" when it was not sent.</summary>
		public string this[string name]
		{
			get
			{
				string value;
				return fields.TryGetValue(name, out value) ? value : "";
			}
		}

		public bool Has(string name)
		{
			return fields.ContainsKey(name);
		}

		/// <summary>The bytes of a file part, null when it was not sent.</summary>
		public byte[] File(string name)
		{
			byte[] value;
			return files.TryGetValue(name, out value) ? value : null;
		}

		public void Add(NameValueCollection query)
		{
			foreach (string key in query.AllKeys)
				if (key != null && !fields.ContainsKey(key))
					fields[key] = query[key];
		}

		public static FormData Parse(string contentType, byte[] body)
		{
			FormData form = new FormData();
			if (body == null || body.Length == 0)
				return form;
			string boundary = Boundary(contentType);
			if (boundary != null)
				form.ParseMultipart(body, boundary);
			else
				form.ParseUrlEncoded(Encoding.UTF8.GetString(body));
			return form;
		}

		static string Boundary(string contentType)
		{
			if (contentType == null || !contentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
				return null;
			foreach (string part in contentType.Split(';'))
			{
				string p = part.Trim();
				if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))
					return p.Substring("boundary=".Length).Trim('"');
			}
			return null;
		}

		void ParseUrlEncoded(string text)
		{
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
				fields[key] = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
			}
		}

		static string Unescape(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		void ParseMultipart(byte[] body, string boundary)
		{
			byte[] mark = Encoding.ASCII.GetBytes("--" + boundary);
			int pos = IndexOf(body, mark, 0);
			while (pos >= 0)
			{
				int start = pos + mark.Length;
				if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
					break;
				int headEnd = IndexOf(body, new byte[] { 13, 10, 13, 10 }, start);
				if (headEnd < 0)
					break;
				int next = IndexOf(body, mark, headEnd + 4);
				if (next < 0)
					break;
				string head = Encoding.UTF8.GetString(body, start, headEnd - start);
				int contentEnd = next - 2; // the CRLF before the next boundary
				int length = Math.Max(0, contentEnd - (headEnd + 4));
				byte[] content = new byte[length];
				Array.Copy(body, headEnd + 4, content, 0, length);

				string name = HeaderParam(head, "name");
				if (name != null)
				{
					if (HeaderParam(head, "filename") != null)
						files[name] = content;
					else
						fields[name] = Encoding.UTF8.GetString(content);
				}
				pos = next;
			}
		}

		static string HeaderParam(string head, string param)
		{
			foreach (string line in head.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!line.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase))
					continue;
				foreach (string part in line.Split(';'))
				{
					string p = part.Trim();
					if (p.StartsWith(param + "=", StringComparison.OrdinalIgnoreCase))
						return p.Substring(param.Length + 1).Trim('"');
				}
			}
			return null;
		}

		static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int k = 0;
				while (k < pattern.Length && data[i + k] == pattern[k])
					k++;
				if (k == pattern.Length)
					return i;
			}
			return -1;
		}
	}
}
