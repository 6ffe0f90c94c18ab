// Stand-in for the Unity engine: the PNG reader/writer behind Texture2D.LoadImage and EncodeToPNG (8-bit, non-interlaced).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	internal static class PngCodec
	{
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static uint[] crcTable;

		public static bool IsPng(byte[] data)
		{
			if (data == null || data.Length < 8) return false;
			for (int i = 0; i < 8; i++)
				if (data[i] != Signature[i]) return false;
			return true;
		}

		/// <summary>Decodes a PNG into RGBA bytes, rows bottom-up like a Unity texture. False if the data is not a PNG it can read.</summary>
		public static bool Decode(byte[] data, out int width, out int height, out byte[] rgba, out bool hasAlpha)
		{
			width = height = 0; rgba = null; hasAlpha = false;
			if (!IsPng(data)) return false;
			int bitDepth = 0, colorType = 0, interlace = 0;
			byte[] palette = null, paletteAlpha = null;
			int[] transparentKey = null;
			MemoryStream idat = new MemoryStream();
			int pos = 8;
			while (pos + 8 <= data.Length)
			{
				int len = ReadInt(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				int start = pos + 8;
				if (len < 0 || start + len > data.Length) return false;
				switch (type)
				{
					case "IHDR":
						width = ReadInt(data, start);
						height = ReadInt(data, start + 4);
						bitDepth = data[start + 8];
						colorType = data[start + 9];
						interlace = data[start + 12];
						break;
					case "PLTE":
						palette = new byte[len];
						Array.Copy(data, start, palette, 0, len);
						break;
					case "tRNS":
						if (colorType == 3)
						{
							paletteAlpha = new byte[len];
							Array.Copy(data, start, paletteAlpha, 0, len);
						}
						else if (colorType == 0 && len >= 2) transparentKey = new[] { (data[start] << 8) | data[start + 1] };
						else if (colorType == 2 && len >= 6)
							transparentKey = new[] { (data[start] << 8) | data[start + 1], (data[start + 2] << 8) | data[start + 3], (data[start + 4] << 8) | data[start + 5] };
						break;
					case "IDAT":
						idat.Write(data, start, len);
						break;
				}
				pos = start + len + 4;
				if (type == "IEND") break;
			}
			if (width <= 0 || height <= 0 || bitDepth != 8 || interlace != 0) return false;
			int channels;
			switch (colorType)
			{
				case 0: channels = 1; break;
				case 2: channels = 3; break;
				case 3: channels = 1; if (palette == null) return false; break;
				case 4: channels = 2; break;
				case 6: channels = 4; break;
				default: return false;
			}
			int stride = width * channels;
			byte[] raw = new byte[(stride + 1) * height];
			try
			{
				idat.Position = 0;
				using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
				{
					int read = 0, n;
					while (read < raw.Length && (n = z.Read(raw, read, raw.Length - read)) > 0) read += n;
					if (read < raw.Length) return false;
				}
			}
			catch (InvalidDataException) { return false; }

			byte[] prev = new byte[stride];
			byte[] cur = new byte[stride];
			rgba = new byte[width * height * 4];
			hasAlpha = colorType == 4 || colorType == 6 || paletteAlpha != null || transparentKey != null;
			for (int row = 0; row < height; row++)
			{
				int off = row * (stride + 1);
				byte filter = raw[off];
				for (int i = 0; i < stride; i++)
				{
					int x = raw[off + 1 + i];
					int a = i >= channels ? cur[i - channels] : 0;
					int b = prev[i];
					int c = i >= channels ? prev[i - channels] : 0;
					switch (filter)
					{
						case 0: break;
						case 1: x += a; break;
						case 2: x += b; break;
						case 3: x += (a + b) >> 1; break;
						case 4: x += Paeth(a, b, c); break;
						default: return false;
					}
					cur[i] = (byte)x;
				}
				int dst = (height - 1 - row) * width * 4;
				for (int px = 0; px < width; px++, dst += 4)
				{
					int s = px * channels;
					byte r, g, bl, al = 255;
					switch (colorType)
					{
						case 0:
							r = g = bl = cur[s];
							if (transparentKey != null && cur[s] == transparentKey[0]) al = 0;
							break;
						case 2:
							r = cur[s]; g = cur[s + 1]; bl = cur[s + 2];
							if (transparentKey != null && r == transparentKey[0] && g == transparentKey[1] && bl == transparentKey[2]) al = 0;
							break;
						case 3:
							int idx = cur[s];
							if (idx * 3 + 2 >= palette.Length) return false;
							r = palette[idx * 3]; g = palette[idx * 3 + 1]; bl = palette[idx * 3 + 2];
							if (paletteAlpha != null && idx < paletteAlpha.Length) al = paletteAlpha[idx];
							break;
						case 4:
							r = g = bl = cur[s]; al = cur[s + 1];
							break;
						default:
							r = cur[s]; g = cur[s + 1]; bl = cur[s + 2]; al = cur[s + 3];
							break;
					}
					rgba[dst] = r; rgba[dst + 1] = g; rgba[dst + 2] = bl; rgba[dst + 3] = al;
				}
				byte[] t = prev; prev = cur; cur = t;
			}
			return true;
		}

		/// <summary>Encodes RGBA bytes (rows bottom-up) as an 8-bit RGBA or RGB PNG.</summary>
		public static byte[] Encode(int width, int height, byte[] rgba, bool withAlpha)
		{
			int channels = withAlpha ? 4 : 3;
			int stride = width * channels;
			byte[] raw = new byte[(stride + 1) * height];
			for (int row = 0; row < height; row++)
			{
				int off = row * (stride + 1);
				raw[off] = 0;
				int src = (height - 1 - row) * width * 4;
				for (int px = 0; px < width; px++, src += 4)
				{
					int d = off + 1 + px * channels;
					raw[d] = rgba[src]; raw[d + 1] = rgba[src + 1]; raw[d + 2] = rgba[src + 2];
					if (withAlpha) raw[d + 3] = rgba[src + 3];
				}
			}
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
				z.Write(raw, 0, raw.Length);

			MemoryStream png = new MemoryStream();
			png.Write(Signature, 0, 8);
			byte[] ihdr = new byte[13];
			WriteInt(ihdr, 0, width);
			WriteInt(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(withAlpha ? 6 : 2);
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Reads the size of a JPEG from its frame header (the pixels are not decoded).</summary>
		public static bool JpegSize(byte[] data, out int width, out int height)
		{
			width = height = 0;
			if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
			int pos = 2;
			while (pos + 4 <= data.Length)
			{
				if (data[pos] != 0xFF) { pos++; continue; }
				byte marker = data[pos + 1];
				if (marker == 0xFF) { pos++; continue; }
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { pos += 2; continue; }
				int len = (data[pos + 2] << 8) | data[pos + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					if (pos + 9 > data.Length) return false;
					height = (data[pos + 5] << 8) | data[pos + 6];
					width = (data[pos + 7] << 8) | data[pos + 8];
					return width > 0 && height > 0;
				}
				pos += 2 + len;
			}
			return false;
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			if (pa <= pb && pa <= pc) return a;
			return pb <= pc ? b : c;
		}

		static int ReadInt(byte[] d, int p)
		{
			return (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3];
		}

		static void WriteInt(byte[] d, int p, int v)
		{
			d[p] = (byte)(v >> 24); d[p + 1] = (byte)(v >> 16); d[p + 2] = (byte)(v >> 8); d[p + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] body)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, body.Length);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			Array.Copy(typeBytes, 0, head, 4, 4);
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			uint crc = Crc32(Crc32(0xFFFFFFFFu, typeBytes), body) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		internal static uint Crc32(uint crc, byte[] bytes)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			foreach (byte b in bytes) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
