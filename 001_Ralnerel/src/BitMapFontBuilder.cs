using UnityEngine;
using System.Collections.Generic;
using System.Text;

// 번들에서 받은 BMFont 텍스트(.fnt) 설명으로 BMFont 를 채운다
public class BitMapFontBuilder
{
	public BitMapFontBuilder(BMFont font, string name, byte[] bytes)
	{
		if (font == null || bytes == null)
		{
			Debug.LogError("BitMapFontBuilder : no font data " + name);
			return;
		}

		string[] lines = Encoding.UTF8.GetString(bytes).Split('\n');

		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length == 0) continue;

			int space = line.IndexOf(' ');
			string tag = (space < 0) ? line : line.Substring(0, space);
			Dictionary<string, string> values = ReadValues(line);

			switch (tag)
			{
			case "common":
				font.charSize = GetInt(values, "lineHeight");
				font.baseOffset = GetInt(values, "base");
				font.texWidth = GetInt(values, "scaleW");
				font.texHeight = GetInt(values, "scaleH");
				break;
			case "page":
				if (values.ContainsKey("file"))
					font.spriteName = values["file"].Replace(".png", string.Empty);
				break;
			case "char":
				BMGlyph glyph = font.GetGlyph(GetInt(values, "id"), true);
				if (glyph == null) break;
				glyph.x = GetInt(values, "x");
				glyph.y = GetInt(values, "y");
				glyph.width = GetInt(values, "width");
				glyph.height = GetInt(values, "height");
				glyph.offsetX = GetInt(values, "xoffset");
				glyph.offsetY = GetInt(values, "yoffset");
				glyph.advance = GetInt(values, "xadvance");
				glyph.channel = GetInt(values, "chnl");
				break;
			case "kerning":
				BMGlyph second = font.GetGlyph(GetInt(values, "second"), false);
				if (second != null)
					second.SetKerning(GetInt(values, "first"), GetInt(values, "amount"));
				break;
			}
		}
	}

	// key=value 쌍 (값은 따옴표로 감쌀 수 있음)
	Dictionary<string, string> ReadValues(string line)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		int index = 0;

		while (index < line.Length)
		{
			int equal = line.IndexOf('=', index);
			if (equal < 0) break;

			int keyStart = line.LastIndexOf(' ', equal) + 1;
			string key = line.Substring(keyStart, equal - keyStart);
			string value;

			if (equal + 1 < line.Length && line[equal + 1] == '"')
			{
				int close = line.IndexOf('"', equal + 2);
				if (close < 0) close = line.Length;
				value = line.Substring(equal + 2, close - equal - 2);
				index = close + 1;
			}
			else
			{
				int end = line.IndexOf(' ', equal);
				if (end < 0) end = line.Length;
				value = line.Substring(equal + 1, end - equal - 1);
				index = end;
			}

			values[key] = value;
		}

		return values;
	}

	int GetInt(Dictionary<string, string> values, string key)
	{
		int result = 0;
		string value;

		if (values.TryGetValue(key, out value))
			int.TryParse(value, out result);

		return result;
	}
}
