/*
 * Paints a brush stamp onto a per-instance copy of a texture wherever the held mouse ray hits, and
 * counts strongly opaque pixels when the button is released. Init must run first: it clones
 * baseTexture_Tex, puts the clone on the shared material and sets proceed, and FixedUpdateFun does
 * nothing until proceed is set. A controller switches painting on and off through EnableTough.
 * Each fixed step, DetectPaintableTex turns the hit UV into pixel coordinates in pixelUV_Tex, and
 * PaintBrushCol blends the brush around that point and uploads the result.
 */
using UnityEngine;

public class e111w2_Game1_Painter : MonoBehaviour {
 
    /// <summary>
    /// Painting runs only while this is true; EnableTough sets it together with isSuccessCheck.
    /// </summary>
    public bool enableTough	= false					;
	/// <summary>
	/// Number of paint passes per fixed step; EnableTough resets it to 1.
	/// </summary>
	public int nSpeed	= 1							;
 
	public GameObject objectToBePainted				;
	public Texture2D baseTexture_Tex				;
 
	public bool isSuccessCheck						;
	public int MaxPaintValue						;
	
	                  	
	/// <summary>
	/// Scratch buffer the size of one brush, filled row by row with blended colours and read back
	/// in the same order within one PaintBrushCol call.
	/// </summary>
	Color[] brushUV_Col								;
	public Texture2D brushTexture					;
	public float brushOpacity						;
	/// <summary>
	/// On release, a pixel is counted when its alpha is above this value, which is 0.7 by default.
	/// </summary>
	public float opercityValue = 0.7f				;
 
	Vector2 pixelUV_Tex								;
	
    public Color colour;
 
	bool proceed									;
	bool areaCheck									;
	
	/// <summary>
	/// Cursors into brushUV_Col; PaintBrushCol resets both to 0 at the end of every call.
	/// </summary>
	int i, j										;
 
	int changeCount									;
    public GameObject gameController;
 
    // Inspector에서 한프레임당 처리횟수 1이면 60fps, 3이면 20fps
    public int		checkTiming		= 1					;
	int				counttingUpdate						;
 
    public Camera	camera									;
    /// <summary>
    /// Subtracted from the mouse x and added to the mouse y before the paint ray is cast.
    /// </summary>
    public Vector2	offSet			= Vector2.zero		;
 
    //==============//==============
 
	void Start() {
        Init();
 	}
	 
    // objectToBePainted 가 없으면 자기몸을 대신넣어준다
    public void Init() {
		if( objectToBePainted == null ) objectToBePainted = gameObject;
		brushUV_Col = new Color[ brushTexture.width * brushTexture.height ];
 
		// Painting writes into this clone, which replaces the field, so the assigned texture asset
		// itself is left unchanged.
		baseTexture_Tex = Instantiate( baseTexture_Tex, Vector3.zero, Quaternion.identity ) as Texture2D;
 
		if( baseTexture_Tex != null ) {
				// Assigning to sharedMaterial makes every renderer that shares this material show
				// the painted clone.
				objectToBePainted.renderer.sharedMaterial.mainTexture = baseTexture_Tex;
				proceed = true;
		} else {
			print( "The Object That You Wanted To Paint On Does Not Have A Main Texture Applied. Please Add One." );
			proceed = false;
			return;
		}
    }

    public void EnableTough(bool bEnable)
    {
        enableTough = bEnable;
		isSuccessCheck = bEnable;
		 
		nSpeed	= 1;
	}
    // =============================================
    // =============================================
    // =============================================
    void FixedUpdate()
    {
		// With nSpeed at 3, the same mouse position is detected and painted three times in one
		// fixed step.
		for( int i = 0 ; i < nSpeed ; i++ ) {
			FixedUpdateFun();
		}
	}
	
    void FixedUpdateFun()
    {			
    	if (!proceed) { return; }
        if (brushTexture == null) { return; }		// 브러시가 없다
		 
 
		if( enableTough ) {
			if( DetectPaintableTex() ) {
					PaintBrushCol((int)pixelUV_Tex.x, (int)pixelUV_Tex.y, brushTexture);
			}
			
			if(isSuccessCheck) {
				if(Input.GetMouseButtonUp(0)) {
					// Scans all width × height pixels with GetPixel on each release. changeCount
					// is reset afterwards, so every release counts from zero.
					for(int f = 0; f < baseTexture_Tex.height; f++) {
						for(int g = 0; g < baseTexture_Tex.width; g++) {
						    if(baseTexture_Tex.GetPixel(g, f).a > opercityValue) {
						        changeCount = changeCount + 1;
						    }
						}
					}
					if(changeCount > MaxPaintValue) {
	 
					}
					changeCount = 0;
				}
			}
		}
    }
	 
    void PaintBrushCol( int x, int y, Texture2D texture ) {
 
		if( !areaCheck ) {
			for( int ty = 0; ty < texture.height; ty++ ) {
				for( int tx = 0; tx < texture.width; tx++ ) {
					// With brush alpha a and opacity o, the result is colour·a·o + base·(1 − a·o).
					// For example, a = 1 and o = 0.5 gives an even mix of the paint colour and the
					// pixel beneath it. Base pixels are read centred on (x, y), shifted by half
					// the brush size.
					brushUV_Col[ i ] = ( colour * texture.GetPixel( tx, ty ).a * brushOpacity ) +
						( baseTexture_Tex.GetPixel( x - texture.width / 2 + tx, y - texture.height / 2 + ty ) * ( 1 - texture.GetPixel( tx, ty ).a * brushOpacity ) );
					i++;
				}
			}
 
			int nx;
			int ny;
 
			for( int ty = 0; ty < texture.height; ty++ ) {
				for( int tx = 0; tx < texture.width; tx++ ) {
 
					nx = x - texture.width / 2 + tx;
					ny = y - texture.height / 2 + ty;
 
					// Only pixels inside the texture are written. j still advances on skipped
					// pixels, so the buffer index stays matched to (tx, ty).
					if(nx >= 0 && nx < baseTexture_Tex.width && ny >= 0 && ny < baseTexture_Tex.height) {
						baseTexture_Tex.SetPixel(nx, ny, brushUV_Col[ j ] );
					}
					j++;
				}
			}
		}
 
		// Apply uploads the SetPixel changes; without it the painted strokes do not show.
		baseTexture_Tex.Apply();
		areaCheck = false;
		i = 0;
		j = 0;
    }
	 
	/// <summary>
	/// 칠해지는 환경을 항상 감지한다.
	/// </summary>
	bool DetectPaintableTex() {
		// Returns true only while the button is held and the ray hits a collider. hit.textureCoord
		// holds real UVs only for mesh colliders.
		if( !Input.GetMouseButton(0) ) return false;
 
        // 처리 횟수 조절 1이면 60fps, 3이면 20fps
        counttingUpdate++;

        Ray ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x - offSet.x,
			Input.mousePosition.y + offSet.y, Input.mousePosition.z));
		
		RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity)  ) {
            // When checkTiming is above 1, the coordinates refresh only on frames where the
            // counter mod checkTiming is 1 (with 3: counts 1, 4, 7…). True is still returned on
            // the other frames, so the last position is painted again.
            if (checkTiming > 1) {
                if (counttingUpdate % checkTiming == 1) {
					if( !baseTexture_Tex ) return false;
					pixelUV_Tex = hit.textureCoord;
					// UV in 0–1 is scaled to pixels; u = 0.25 on a 512-wide texture gives x = 128.
					pixelUV_Tex.x *= baseTexture_Tex.width;
					pixelUV_Tex.y *= baseTexture_Tex.height;
                }
            } else {
				if( !baseTexture_Tex ) return false;
				pixelUV_Tex = hit.textureCoord;
				pixelUV_Tex.x *= baseTexture_Tex.width;
				pixelUV_Tex.y *= baseTexture_Tex.height;
			}
			return true;
		}
		return false;
	}
}
