// Stand-in for the Unity engine: textures (Texture, Texture2D with a real RGBA pixel buffer, RenderTexture, WebCamTexture).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		BGRA32 = 14,
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2,
	}

	public partial class Texture
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	public sealed partial class Texture2D
	{
		// RGBA bytes, row 0 at the bottom like Unity.
		byte[] pixels;
		int texWidth, texHeight;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			Allocate(width, height);
		}

		public TextureFormat format { get; private set; }

		public override int width { get { return texWidth; } set { } }
		public override int height { get { return texHeight; } set { } }

		static Texture2D white, black;

		public static Texture2D whiteTexture
		{
			get
			{
				if (white == null) { white = Blank("white", 4, 4); white.Fill(255, 255, 255, 255); }
				return white;
			}
		}

		public static Texture2D blackTexture
		{
			get
			{
				if (black == null) { black = Blank("black", 4, 4); black.Fill(0, 0, 0, 255); }
				return black;
			}
		}

		/// <summary>A blank placeholder texture (missing art).</summary>
		internal static Texture2D Blank(string name, int w, int h)
		{
			Texture2D t = new Texture2D(w, h, TextureFormat.ARGB32, false);
			t.name = name;
			return t;
		}

		/// <summary>A texture read from image file bytes: PNG decoded, JPEG blank at its size, anything else an 8x8 blank.</summary>
		internal static Texture2D FromImageBytes(string name, byte[] bytes)
		{
			Texture2D t = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			t.name = name;
			if (!t.LoadImage(bytes)) t.Allocate(8, 8);
			return t;
		}

		void Allocate(int w, int h)
		{
			texWidth = Math.Max(0, w);
			texHeight = Math.Max(0, h);
			pixels = new byte[texWidth * texHeight * 4];
		}

		void Fill(byte r, byte g, byte b, byte a)
		{
			for (int i = 0; i < pixels.Length; i += 4) { pixels[i] = r; pixels[i + 1] = g; pixels[i + 2] = b; pixels[i + 3] = a; }
		}

		bool HasAlpha { get { return format != TextureFormat.RGB24 && format != TextureFormat.RGB565; } }

		static byte ToByte(float v)
		{
			if (v <= 0f) return 0;
			if (v >= 1f) return 255;
			return (byte)Math.Round(v * 255f);
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x %= texWidth; if (x < 0) x += texWidth;
				y %= texHeight; if (y < 0) y += texHeight;
			}
			else
			{
				x = Math.Min(Math.Max(x, 0), texWidth - 1);
				y = Math.Min(Math.Max(y, 0), texHeight - 1);
			}
			return (y * texWidth + x) * 4;
		}

		Color Read(int i)
		{
			return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
		}

		void Write(int i, Color c)
		{
			pixels[i] = ToByte(c.r); pixels[i + 1] = ToByte(c.g); pixels[i + 2] = ToByte(c.b);
			pixels[i + 3] = HasAlpha ? ToByte(c.a) : (byte)255;
		}

		public Color GetPixel(int x, int y)
		{
			if (texWidth == 0 || texHeight == 0) return new Color(0f, 0f, 0f, 0f);
			return Read(Index(x, y));
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (texWidth == 0 || texHeight == 0) return;
			Write(Index(x, y), color);
		}

		public Color GetPixelBilinear(float u, float v)
		{
			if (texWidth == 0 || texHeight == 0) return new Color(0f, 0f, 0f, 0f);
			float fx = u * texWidth - 0.5f, fy = v * texHeight - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = GetPixel(x0, y0), b = GetPixel(x0 + 1, y0), c = GetPixel(x0, y0 + 1), d = GetPixel(x0 + 1, y0 + 1);
			return new Color(
				Lerp(Lerp(a.r, b.r, tx), Lerp(c.r, d.r, tx), ty),
				Lerp(Lerp(a.g, b.g, tx), Lerp(c.g, d.g, tx), ty),
				Lerp(Lerp(a.b, b.b, tx), Lerp(c.b, d.b, tx), ty),
				Lerp(Lerp(a.a, b.a, tx), Lerp(c.a, d.a, tx), ty));
		}

		static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

		public Color[] GetPixels() { return GetPixels(0, 0, texWidth, texHeight); }

		public Color[] GetPixels(int miplevel) { return GetPixels(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return GetPixels(x, y, blockWidth, blockHeight, 0); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			Color[] result = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					result[j * blockWidth + i] = Read(((y + j) * texWidth + x + i) * 4);
			return result;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, texWidth, texHeight, colors, 0); }

		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels(x, y, blockWidth, blockHeight, colors, 0); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			if (colors == null || colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					Write(((y + j) * texWidth + x + i) * 4, colors[j * blockWidth + i]);
		}

		public Color32[] GetPixels32() { return GetPixels32(0); }

		public Color32[] GetPixels32(int miplevel)
		{
			Color32[] result = new Color32[texWidth * texHeight];
			for (int i = 0; i < result.Length; i++)
				result[i] = new Color32(pixels[i * 4], pixels[i * 4 + 1], pixels[i * 4 + 2], pixels[i * 4 + 3]);
			return result;
		}

		public void SetPixels32(Color32[] colors) { SetPixels32(colors, 0); }

		public void SetPixels32(Color32[] colors, int miplevel)
		{
			if (colors == null || colors.Length < texWidth * texHeight)
				throw new ArgumentException("Array size must be at least width*height");
			bool alpha = HasAlpha;
			for (int i = 0; i < texWidth * texHeight; i++)
			{
				pixels[i * 4] = colors[i].r; pixels[i * 4 + 1] = colors[i].g; pixels[i * 4 + 2] = colors[i].b;
				pixels[i * 4 + 3] = alpha ? colors[i].a : (byte)255;
			}
		}

		void CheckBlock(int x, int y, int w, int h)
		{
			if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > texWidth || y + h > texHeight)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + "," + y + "," + w + "," + h + " in " + texWidth + "x" + texHeight + ")");
		}

		/// <summary>Nothing to upload: the pixel buffer is the texture.</summary>
		public void Apply() { }

		public void Apply(bool updateMipmaps) { }

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public bool Resize(int width, int height)
		{
			Allocate(width, height);
			return true;
		}

		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			this.format = format;
			Allocate(width, height);
			return true;
		}

		/// <summary>Loads PNG (decoded) or JPEG (size only, blank pixels) bytes; the texture becomes ARGB32 (PNG) or RGB24 (JPEG).</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			byte[] rgba;
			bool alpha;
			if (PngCodec.Decode(data, out w, out h, out rgba, out alpha))
			{
				texWidth = w; texHeight = h; pixels = rgba;
				format = TextureFormat.ARGB32;
				return true;
			}
			if (PngCodec.JpegSize(data, out w, out h))
			{
				format = TextureFormat.RGB24;
				Allocate(w, h);
				Fill(255, 255, 255, 255);
				return true;
			}
			return false;
		}

		public byte[] EncodeToPNG()
		{
			return PngCodec.Encode(texWidth, texHeight, pixels, HasAlpha);
		}

		/// <summary>Reads from the active render target; nothing is drawn here, so the pixels stay as they are.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
	}

	public sealed partial class RenderTexture
	{
		int rtWidth, rtHeight;

		public RenderTexture(int width, int height, int depth)
		{
			rtWidth = width; rtHeight = height; this.depth = depth;
		}

		public override int width { get { return rtWidth; } set { rtWidth = value; } }
		public override int height { get { return rtHeight; } set { rtHeight = value; } }
		internal int depth;
		bool created;

		public static RenderTexture active { get; set; }

		public bool Create() { created = true; return true; }

		public void Release() { created = false; }

		public static RenderTexture GetTemporary(int width, int height) { return GetTemporary(width, height, 0); }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			RenderTexture rt = new RenderTexture(width, height, depthBuffer);
			rt.Create();
			return rt;
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null) temp.Release();
		}
	}

	public partial struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	/// <summary>No camera here: devices is empty and Play captures nothing, unless UNITY_WEBCAM_IMAGE names a picture
	/// file: then one (front) camera is listed and Play delivers that picture as its frames.</summary>
	public sealed partial class WebCamTexture
	{
		int requestedWidth, requestedHeight;
		bool playing;
		Texture2D frame;

		public WebCamTexture() : this("", 0, 0, 0) { }

		public WebCamTexture(string deviceName) : this(deviceName, 0, 0, 0) { }

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			this.deviceName = deviceName;
			this.requestedWidth = requestedWidth;
			this.requestedHeight = requestedHeight;
			this.requestedFPS = requestedFPS;
		}

		static string Picture { get { return Environment.GetEnvironmentVariable("UNITY_WEBCAM_IMAGE"); } }

		public static WebCamDevice[] devices
		{
			get { return System.IO.File.Exists(Picture) ? new[] { new WebCamDevice { name = "Camera", isFrontFacing = true } } : new WebCamDevice[0]; }
		}

		public string deviceName { get; set; }
		float requestedFPS;

		// Unity reports 16x16 until a camera delivers frames.
		public override int width { get { return frame != null ? frame.width : 16; } set { } }
		public override int height { get { return frame != null ? frame.height : 16; } set { } }

		public bool isPlaying { get { return playing; } }
		public int videoRotationAngle { get { return 0; } }
		public bool videoVerticallyMirrored { get { return false; } }

		public void Play()
		{
			playing = System.IO.File.Exists(Picture);
			if (!playing)
				Debug.LogError("WebCamTexture: no camera device '" + deviceName + "'");
			else if (frame == null)
			{
				frame = new Texture2D(2, 2);
				frame.LoadImage(System.IO.File.ReadAllBytes(Picture));
			}
		}

		public void Pause() { playing = false; }

		public void Stop() { playing = false; }

		public Color[] GetPixels() { return GetPixels(0, 0, width, height); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return frame != null ? frame.GetPixels(x, y, blockWidth, blockHeight) : new Color[blockWidth * blockHeight]; }
	}
}
