// Stand-in for the NGUI bitmap font glyph (not the original): where a character sits on the font texture, its offsets, advance and kerning.
using System.Collections.Generic;

public class BMGlyph
{
	public int index;
	public int x;
	public int y;
	public int width;
	public int height;
	public int offsetX;
	public int offsetY;
	public int advance;
	public int channel;

	/// <summary>Kerning amount after each previous character id.</summary>
	public readonly Dictionary<int, int> kerning = new Dictionary<int, int>();

	public void SetKerning(int previousChar, int amount)
	{
		kerning[previousChar] = amount;
	}
}
