/*
 * Lets the mouse paint brush stamps onto a runtime copy of a texture. While the button is held, a
 * ray from this object's Camera finds the texture coordinate under the cursor, and the brush is
 * blended into the copy around that pixel. Each button release also counts the pixels with alpha
 * above 0.5 into _count.
 */
using UnityEngine;
/*
 * 
 * _count = 칠해지지 않은 영역의 픽셀들의 총 갯수를 구할수 있는 변수
 * 
 */

public class SanPainter : MonoBehaviour
{
	public GameObject objectToBePainted;
	public Texture2D baseTexture_Tex;
	private Color[] brushUV_Col;
	public Texture2D brushTexture;
	public float brushOpacity;

	private Vector2 pixelUV_Tex;
	public Color colour;

	public bool paintable;

	bool proceed;
	bool areaCheck = false;

	int i = 0;
	int j = 0;
	public int _count = 0;
	public int draw_count = 0;
	public Vector2 Offset;

	void Start()
	{
		// Painting the clone leaves the source asset unchanged; it must be readable for GetPixel
		// and SetPixel.
		baseTexture_Tex = Instantiate(baseTexture_Tex, Vector3.zero, Quaternion.identity) as Texture2D;	
		BrushInit();
		if (baseTexture_Tex != null)
		{
			objectToBePainted.renderer.sharedMaterial.mainTexture = baseTexture_Tex;
			proceed = true;
		}
		else
		{
			print("The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One.");
			proceed = false;
			return;
		}
	}
	
	void BrushInit()
	{
		brushUV_Col = null;
		if (brushTexture == null)
			return;
		brushUV_Col = new Color[brushTexture.width * brushTexture.height];
    }

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			_count = 0;
			Debug.Log("count = > " + _count);
			for (int y = 0; y < baseTexture_Tex.height; ++y)
			{
				for (int x = 0; x < baseTexture_Tex.width; ++x)
				{
					// Every release reads every pixel, e.g. 262,144 reads for a 512 by 512
					// texture.
					if (baseTexture_Tex.GetPixel(x, y).a > 0.5f)
					{
						_count += 1;
					}
				}
			}
			Debug.Log("Cal count = > " + _count);
		}

		if (!paintable)
		{
			return;
		}

		if (!proceed)
		{
			return;
		}

		if (brushTexture == null)
		{
			return;
		}

		if (brushUV_Col == null)
		{
			BrushInit();
		}

		if (DetectPaintableTex())
		{
			PaintBrushCol((int)pixelUV_Tex.x, (int)pixelUV_Tex.y, brushTexture);
		}
	}

    void PaintBrushCol(int x, int y, Texture2D texture)
    {
        if (!areaCheck)
        {
            for (int loopy = 0; loopy < texture.height; ++loopy)
            {
                for (int loopx = 0; loopx < texture.width; ++loopx)
                {
                    // Brush alpha times brushOpacity weights colour against the existing pixel:
                    // alpha 1 and opacity 0.5 give half colour and half base, while alpha 0 keeps
                    // the base.
                    brushUV_Col[i] = colour * texture.GetPixel(loopx, loopy).a * brushOpacity + baseTexture_Tex.GetPixel(x - texture.width / 2 + loopx, y - texture.height / 2 + loopy) * (1 - texture.GetPixel(loopx, loopy).a * brushOpacity);
                    i += 1;
                }
            }

            // Stamps only when the center is more than half a brush from every edge, e.g. a
            // 32-pixel brush on a 512 texture needs x and y from 17 to 495.
            if (x > texture.width / 2 && x < baseTexture_Tex.width - texture.width / 2 && y > texture.height / 2 && y < baseTexture_Tex.height - texture.height / 2)
            {
                for (int loopy = 0; loopy < texture.height; ++loopy)
                {
                    for (int loopx = 0; loopx < texture.width; ++loopx)
                    {
                        baseTexture_Tex.SetPixel(x - texture.width / 2 + loopx, y + loopy - texture.height / 2, brushUV_Col[j]);
                        j += 1;
                    }
                }
            }
        }

		// Apply uploads the changed pixels every frame that painting runs.
		baseTexture_Tex.Apply();

        areaCheck = false;
        i = 0;
        j = 0;
    }

	void PaintBaseTextureAll()
	{
		for (int y = 0; y < baseTexture_Tex.height; ++y)
		{
			for (int x = 0; x < baseTexture_Tex.width; ++x)
			{
				baseTexture_Tex.SetPixel(x, y, colour);
			}
		}

		baseTexture_Tex.Apply();
	}

	bool DetectPaintableTex()
	{
		if (!Input.GetMouseButton(0))
			return false;

		RaycastHit hit_Info;
		Ray ray_Info = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x + Offset.x, Input.mousePosition.y + Offset.y, Input.mousePosition.z));

		if (Physics.Raycast(ray_Info, out hit_Info, Mathf.Infinity))
		{
			Debug.DrawLine(ray_Info.origin, hit_Info.point);

			if (baseTexture_Tex == null)
				return false;

			// textureCoord is only meaningful on a MeshCollider hit; UV (0.5, 0.25) on a 512
			// texture gives pixel (256, 128).
			pixelUV_Tex = hit_Info.textureCoord;
			pixelUV_Tex.x *= baseTexture_Tex.width;
			pixelUV_Tex.y *= baseTexture_Tex.height;
			return true;
		}
		return false;
	}
}
