/*
 * Paints straight into a Texture2D's pixels, in pixel coordinates (x across, y up, pixel (i, j)
 * covering i..i+1 and j..j+1). Paint stamps one round brush spot, PaintLine drags the brush from
 * one point to another, and PaintAllTexture covers the whole picture. The brush is width pixels
 * across; hardness (0 to 1) is the part of its radius painted at full strength, beyond which the
 * paint fades out towards the rim, so 0 gives a soft brush and 1 a hard one. A pixel takes the
 * colour in proportion to how much of it the brush covers, measured at NumSamples points spread
 * over the pixel, which smooths the stroke edges. The caller calls Apply afterwards.
 */
using UnityEngine;

public static class Drawing
{
	public static Samples NumSamples = Samples.Samples4;

	static int cachedCount;
	static Vector2[] cachedOffsets;

	public static void Paint(Vector2 pos, float width, Color color, float hardness, Texture2D tex)
	{
		PaintLine(pos, pos, width, color, hardness, tex);
	}

	public static void PaintLine(Vector2 from, Vector2 to, float width, Color color, float hardness, Texture2D tex)
	{
		float radius = width * 0.5f;
		if(tex == null || radius <= 0)
			return;

		int x0 = Mathf.Max(Mathf.FloorToInt(Mathf.Min(from.x, to.x) - radius), 0);
		int y0 = Mathf.Max(Mathf.FloorToInt(Mathf.Min(from.y, to.y) - radius), 0);
		int x1 = Mathf.Min(Mathf.CeilToInt(Mathf.Max(from.x, to.x) + radius), tex.width - 1);
		int y1 = Mathf.Min(Mathf.CeilToInt(Mathf.Max(from.y, to.y) + radius), tex.height - 1);
		if(x1 < x0 || y1 < y0)
			return;

		int blockWidth = x1 - x0 + 1;
		int blockHeight = y1 - y0 + 1;
		Color[] pixels = tex.GetPixels(x0, y0, blockWidth, blockHeight);
		Vector2[] offsets = SampleOffsets();
		float core = radius * Mathf.Clamp01(hardness);
		bool changed = false;

		for(int j = 0; j < blockHeight; j++)
		{
			for(int i = 0; i < blockWidth; i++)
			{
				// A pixel wholly inside the hard core or wholly outside the brush needs no samples.
				Vector2 centre = new Vector2(x0 + i + 0.5f, y0 + j + 0.5f);
				float dist = DistanceToSegment(centre, from, to);
				float cover;
				if(dist >= radius + 0.75f)
					continue;
				if(dist <= core - 0.75f)
					cover = 1;
				else
				{
					cover = 0;
					for(int k = 0; k < offsets.Length; k++)
						cover += Strength(DistanceToSegment(new Vector2(x0 + i + offsets[k].x, y0 + j + offsets[k].y), from, to), radius, core);
					cover /= offsets.Length;
				}
				if(cover <= 0)
					continue;

				int index = j * blockWidth + i;
				pixels[index] = Color.Lerp(pixels[index], color, cover);
				changed = true;
			}
		}

		if(changed)
			tex.SetPixels(x0, y0, blockWidth, blockHeight, pixels);
	}

	public static void PaintAllTexture(Color color, float hardness, Texture2D tex)
	{
		if(tex == null)
			return;

		Color[] pixels = tex.GetPixels();
		float amount = Mathf.Clamp01(hardness);
		for(int i = 0; i < pixels.Length; i++)
			pixels[i] = Color.Lerp(pixels[i], color, amount);
		tex.SetPixels(pixels);
	}

	// Full strength up to core, then falling linearly to nothing at radius.
	static float Strength(float dist, float radius, float core)
	{
		if(dist >= radius)
			return 0;
		if(dist <= core)
			return 1;
		return 1 - (dist - core) / (radius - core);
	}

	static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
	{
		Vector2 ab = b - a;
		float lengthSqr = Vector2.Dot(ab, ab);
		float t = lengthSqr > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / lengthSqr) : 0;
		return Vector2.Distance(p, a + ab * t);
	}

	// NumSamples points inside a pixel, one per column of an even grid and spread over the rows by
	// reversing the bits of the point's number, so any count covers the pixel evenly.
	static Vector2[] SampleOffsets()
	{
		int count = Mathf.Max((int)NumSamples, 1);
		if(cachedOffsets == null || cachedCount != count)
		{
			cachedOffsets = new Vector2[count];
			for(int k = 0; k < count; k++)
			{
				float y = 0, bit = 0.5f;
				for(int n = k; n > 0; n >>= 1, bit *= 0.5f)
					if((n & 1) != 0)
						y += bit;
				cachedOffsets[k] = new Vector2((k + 0.5f) / count, y + 0.5f / count);
			}
			cachedCount = count;
		}
		return cachedOffsets;
	}
}
