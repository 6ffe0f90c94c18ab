/*
 * Paints a brush stamp onto a cloned texture wherever the held mouse ray hits. Unlike the
 * FrozenFace painter, it has no release-time pixel count and no range test before SetPixel. Init
 * must run first: it clones baseTexture_Tex, puts the clone on the shared material and sets
 * proceed. EnableTough switches painting on and off. Each fixed step, DetectPaintableTex turns the
 * hit UV into pixel coordinates and PaintBrushCol blends and uploads the stamp.
 */
using UnityEngine;
 
 
public class e111_w3_Painter : MonoBehaviour {
 
    public bool enableTough			= false					;
	 
	public GameObject objectToBePainted				;
	public Texture2D baseTexture_Tex				;
 
	public bool isSuccessCheck						;
	public int MaxPaintValue						;
	
	                  	
	/// <summary>
	/// Scratch buffer the size of one brush, filled and then read in the same row-major order.
	/// </summary>
	Color[] brushUV_Col								;
	public Texture2D brushTexture					;
	public float brushOpacity						;
	public float opercityValue = 0.7f					;
 
	Vector2 pixelUV_Tex								;
	
    public Color colour;
 
	/// <summary>
	/// Paint passes per fixed step; EnableTough resets it to 1.
	/// </summary>
	public int nSpeed	= 1							;
	bool proceed									;
	bool areaCheck									;
	
	/// <summary>
	/// Buffer cursors, reset to 0 at the end of every PaintBrushCol call.
	/// </summary>
	int i	, j										;
 
    public GameObject gameController;
 
    // Inspector에서 한프레임당 처리횟수 1이면 60fps, 3이면 20fps
    public int		checkTiming		= 1					;
	int				counttingUpdate						;
 
    public Camera	camera											;
    /// <summary>
    /// Subtracted from the mouse x and added to the mouse y before the ray is cast.
    /// </summary>
    public Vector2	offSet			= Vector2.zero			;
 
    //==============//==============
 
	void Start ()
	{
        Init();
 	}
	 
    // objectToBePainted 가 없으면 자기몸을 대신넣어준다
    public void Init() {
		if( objectToBePainted == null ) objectToBePainted = gameObject;
		brushUV_Col = new Color[ brushTexture.width * brushTexture.height ];
 
		// Painting goes into this clone, leaving the assigned asset unchanged.
		baseTexture_Tex = Instantiate( baseTexture_Tex, Vector3.zero, Quaternion.identity ) as Texture2D;
 
		if( baseTexture_Tex != null ) {
				// Every renderer sharing this material shows the painted clone.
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
		// Each pass repeats detection and painting at the same mouse position.
		for( int i = 0 ; i < nSpeed ; i++ ) {
			FixedUpdateFun();
		}
	}
	
    void FixedUpdateFun()
    {			
    	if (!proceed) { return; }
        if (brushTexture == null) { return; }		// 브러시가 없다
		 
 
		if( enableTough )
		{
			if( DetectPaintableTex() )
			{
					PaintBrushCol( (int)pixelUV_Tex.x, (int)pixelUV_Tex.y, brushTexture );
			}
		}
    }
	 
    void PaintBrushCol( int x, int y, Texture2D texture )
    {
 
		if( !areaCheck )
		{
			for( int ty = 0; ty < texture.height; ty++ )
			{
				for( int tx = 0; tx < texture.width; tx++ )
				{
					// For example, brush alpha 0.8 with brushOpacity 0.5 gives a weight of 0.4:
					// 40% paint colour and 60% of the base pixel.
					brushUV_Col[ i ] = ( colour * texture.GetPixel( tx, ty ).a * brushOpacity ) +
						( baseTexture_Tex.GetPixel( x - texture.width / 2 + tx, y - texture.height / 2 + ty ) * ( 1 - texture.GetPixel( tx, ty ).a * brushOpacity ) );
					// (A원본 <- A합성 * 불투명 +  A원본 * 1 - A합성)
					
					i++;
				}
			}
 
			for( int ty = 0; ty < texture.height; ty++ )
			{
				for( int tx = 0; tx < texture.width; tx++ )
				{
					// Writes every brush pixel centred on (x, y), in the same order the buffer was
					// filled, so entry j matches (tx, ty).
					baseTexture_Tex.SetPixel( x - texture.width / 2 + tx, y + ty - texture.height / 2, brushUV_Col[ j ] );
					j++;
				}
			}
		}
 
		// Uploads the SetPixel changes so the strokes become visible.
		baseTexture_Tex.Apply();
		areaCheck = false;
		i = 0;
		j = 0;
    }
	 
	/// <summary>
	/// 칠해지는 환경을 항상 감지한다.
	/// </summary>
	bool DetectPaintableTex()
	{
		// Returns true only while the button is held and the ray hits a collider. Real UVs come
		// only from mesh colliders.
		if( !Input.GetMouseButton(0) ) { counttingUpdate = 0; return false; }
 
        // 처리 횟수 조절 1이면 60fps, 3이면 20fps
        counttingUpdate++;
 
        Ray ray = camera.ScreenPointToRay(new Vector3( Input.mousePosition.x - offSet.x,
			Input.mousePosition.y + offSet.y, Input.mousePosition.z ) );
		
		RaycastHit hit;
		if ( Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            // When checkTiming is above 1, coordinates refresh only on frames where the counter
            // mod checkTiming is 1 (with 3: counts 1, 4, 7…). True is still returned on the other
            // frames, so the previous point is repainted.
            if (checkTiming > 1) {
                if (counttingUpdate % checkTiming == 1) {
					Debug.DrawLine(ray.origin, hit.point);
					if( !baseTexture_Tex ) return false;
					pixelUV_Tex = hit.textureCoord;
					// UV is scaled to pixels; v = 0.5 on a 256-high texture gives y = 128.
					pixelUV_Tex.x *= baseTexture_Tex.width;
					pixelUV_Tex.y *= baseTexture_Tex.height;
					
                }
            }
			else
			{
				Debug.DrawLine(ray.origin, hit.point);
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
