// Stand-in for the NGUI bitmap font data (not the original): line metrics, texture size, sprite name and glyphs by character id.
using System.Collections.Generic;

public class BMFont
{
	public int charSize;
	public int baseOffset;
	public int texWidth;
	public int texHeight;
	public string spriteName;

	readonly Dictionary<int, BMGlyph> mGlyphs = new Dictionary<int, BMGlyph>();

	/// <summary>The glyph of the character id; a new one is made when asked for and none exists.</summary>
	public BMGlyph GetGlyph(int index, bool createIfMissing)
	{
		BMGlyph glyph;
		if (!mGlyphs.TryGetValue(index, out glyph) && createIfMissing)
		{
			glyph = new BMGlyph();
			glyph.index = index;
			mGlyphs[index] = glyph;
		}
		return glyph;
	}
}
