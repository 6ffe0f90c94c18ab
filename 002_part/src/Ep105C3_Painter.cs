/*
 * Paints strokes with the pointer onto textures of meshes under it, while `bStart` is true. Each
 * frame `Update` gets a screen point from the `DrawFinger` transform in tutorial mode, from the
 * first touch on Android or iPhone, or from the mouse otherwise. It raycasts from that point and
 * turns the hit's UV into pixel coordinates. `Brush` then strokes a line from the previous pixel
 * in `preDrag` to the current one. `ResetData` must run first: it gives the linked planes shared
 * copies of `baseTex` and `clearTex`. `dragStart` equal to zero means no stroke is in progress.
 * When a stroke ends, `SetClearTexture` restores the clear overlay if `RefleshMode` is on, and
 * `timerChecker` is told to start its timer again.
 */
using System;
using UnityEngine;

/// <summary>
/// 1. 페인팅 기법 선정
///		1) Texture type 선정
///			Texture에 그림을 그리는 방법은 정점 색상 또는 이미지 버퍼에 그림을 그리는 2가지 방식이 존재함
///     2) Texture Drawing 방법 결정
///			정점의 색상을 변경하는 방식은 Model에 따라 Polygon의 수가 너무 크거나 적으면 Drawing이 되지 않음 
///			그리고 그림의 해상도가 매우 낮음 Unity의 정점 단위로 Drawing 되기 때문임
///			-> Drag 방식의 그림판 개발이기 때문에 화면 해상도는 최소 50pixel 이상이 가능해야 함, 512라면 4x4, 1024라면 8x8 pixels가 최소크기의 단위임 
///			결론은 이미지 버퍼에 직접 그리는 방식으로 채택
///     3) Clean 구현 방법
///			Vertices의 단위로 Drawing 되기 때문에 정점색상으로 clean 시키기 어려움
///			Clean 기능을 가진 이미지를 준비하여 원본이미지와 Swap 하여 구현 
/// 
///	2. 페인팅 Editor
/// 	1) 안티에일리어싱 구현
///			이미지 샘플링 방식으로 처리 -> 라인중심 처리
/// </summary>
[System.Serializable]
public class Ep105C3_Painter : MonoBehaviour 
{
	//그리고자 하는 원본 이미지 설정, 이 이미지가 그림판의 배경이미지가 됨 
	public Texture2D baseTex;
	public Texture2D clearTex;
	
	public GameObject obj_PaintPlane;
	public GameObject obj_LinkPaintPlane;
	public GameObject[] obj_LinkPaintPlanes;
	public GameObject obj_ClearPlane;
	public GameObject[] obj_ClearPlanes;
	
	public AudioSource sound_Touch;
	public Transform effect_Touch;
		
	//baseTex 배경이미지를 Instantiate 할 이미지, Editor 초기 동작시 배경이미지가 Clone 되기 때문에 public 변수가 필요없음
    private Texture2D clone_PaintTexture;
	
	//clearTex 클리어 이미지 Instantiate 할 이미지, Editor 초기 동작시 클리어이미지가 Clone 되기 때문에 public 변수가 필요없음
	private Texture2D clone_ClearTexture;
 
    private Vector2 dragStart;
    private Vector2 dragEnd;
	
	//Setting values
	public Samples AntiAlias = Samples.Samples4;			//디폴트 4 -> 4의 LineSample 값을 갖는 안티에일리어싱 적용 
	public ToolPaint_105C3 tool = ToolPaint_105C3.Brush;	//디폴트 그리기 -> 그리기, 지우개 
	public Color[] drawColors;				//Brush 색상 배열, 인덱스를 지정해서 사용, 인덱스 올라가면 다음 컬러로 교체됨 
	public Color resetColor = Color.white;		//초기화 픽쳐 사용시 지우개 영역에 사용할 기본 색깔, 기본값 : white
	public LineTool lineTool;				//라인 툴
	public BrushTool brush;					//Brush tool
	public EraserTool eraser;				//지우개 툴
	
	public bool		RefleshMode = true;		//마우스 드래그 종료시 리플레시 유무
	
	public bool		TutorialMode = false;
	public Transform DrawFinger;
	
	//Private Settings
	private Vector2 preDrag = new Vector2(0,0);	
	private Vector2 mouse = new Vector2(0,0);									//마우스위치
	public RaycastHit		hit;
	public Renderer			tempRenderer;
	public MeshCollider		tempMeshCollider;
	public Texture2D		tex;
	public Texture2D[]		textures = new Texture2D[5];
	private Vector2 pixelUV = new Vector2(0,0);	
    private Texture2D tempTex;    
	private int indexColor = 0;	
	
	public bool	bStart = false;
	
	public GameObject timerChecker;
	
	/// <summary>
	/// `ResetData` runs here so the cloned textures exist before any stroke is painted.
	/// </summary>
	public virtual void  Start (){
		ResetData();
	}
	
	public virtual void ResetData(){
        // Painting edits this copy rather than the `baseTex` asset. Every linked plane is given
        // the same copy, so a stroke shows on all of them.
        clone_PaintTexture = (Texture2D) Instantiate(baseTex, new Vector3(0,0,0), Quaternion.identity);    
		
		if(obj_PaintPlane != null) obj_PaintPlane.renderer.material.mainTexture = clone_PaintTexture;
		if(obj_LinkPaintPlane != null) obj_LinkPaintPlane.renderer.material.mainTexture = clone_PaintTexture;
		if(obj_LinkPaintPlanes.Length != 0)
		{
			for (int i=0;i<obj_LinkPaintPlanes.Length;i++)
			{				
				obj_LinkPaintPlanes[i].renderer.material.mainTexture = clone_PaintTexture;
			}
		}
		
		//도화지 이미지가 있을 때,
		if (clearTex != null)
		{
			//복제된 Texture 생성
      		clone_ClearTexture = (Texture2D) Instantiate(clearTex, new Vector3(0,0,0), Quaternion.identity);    
			
			//리플레시 이미지를 사용해서 도화지 사용
			obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
			
			for (int i=0;i<obj_ClearPlanes.Length;i++)
			{				
				obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
			}
		}
	}
		
	public virtual void  Update (){
		// `PaintStart` and `PaintStop` switch this gate; while it is false, no input is read.
		if(bStart == false)	return;
		
		if(TutorialMode)
		{
			// Tutorial mode takes the screen point from the `DrawFinger` position and uses only
			// the nearest single raycast hit.
			mouse = camera.WorldToScreenPoint(DrawFinger.position);			
			if (Physics.Raycast(camera.ScreenPointToRay(mouse), out hit) == false) return;
			// While the game is paused with `timeScale` at 0, nothing is painted.
			if(Time.timeScale == 0) return;
			
			tempRenderer		= hit.collider.renderer;
			tempMeshCollider	= hit.collider as MeshCollider;
			
			// `textureCoord` only carries a UV for mesh colliders, so other colliders are skipped.
			if (tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null) return;
			
			tex = tempRenderer.material.mainTexture as Texture2D;
			pixelUV = hit.textureCoord;
			// UV to pixel, for example UV (0.25, 0.5) on a 512x512 texture gives pixel (128, 256).
			pixelUV.x *= tex.width;
			pixelUV.y *= tex.height;
			
			dragEnd.x = Mathf.Round(pixelUV.x);
			dragEnd.y = Mathf.Round(pixelUV.y);
		
			// `preDrag` starts at zero, and `Brush` then draws a single dot at `dragEnd`.
			Brush(dragEnd , preDrag, tex);  
			
			preDrag = dragEnd;
		}else
		{
			int		i = 0;
			
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(Input.touchCount > 0)
				{	
					mouse = Input.touches[0].position;
						
					RaycastHit[] hits = null;
					// `RaycastAll` collects every surface within 100 units, so stacked paint
					// layers can all take the stroke.
					hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100f);
						
					// If the pointer leaves every surface during a drag, the stroke ends here as
					// if it were released.
					if(hits.Length == 0)
					{
						if(dragStart != Vector2.zero)
						{
							if (RefleshMode) SetClearTexture();
							
							if(sound_Touch != null) sound_Touch.Stop();
							timerChecker.SendMessage("TimerStart", SendMessageOptions.DontRequireReceiver);
						}
						dragStart	= Vector2.zero;
						dragEnd		= Vector2.zero;
						preDrag		= dragEnd;	
					}else
					{
						if(Time.timeScale == 0) return;
						
						RaycastHit hit = new RaycastHit();			
						// Cleared each frame so that only surfaces hit this frame get painted.
						Array.Clear(textures, 0, textures.Length);
						for(i=0; i<hits.Length; i++)
						{
							hit = hits[i];
						
							// A hit tagged `CollisionBox` ends the whole frame and leaves the drag
							// state unchanged.
							if(hit.transform.gameObject.tag == "CollisionBox")
							{
								return;
							}
					
							tempRenderer		= hit.collider.renderer;
							tempMeshCollider	= hit.collider as MeshCollider;
							
							// The first hit without a renderer, material, texture or mesh collider
							// stops the collecting; later hits are ignored.
							if (tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null) 
							{
								break;
							}
							
							// At most `textures.Length` layers are collected, 5 by default.
							if(i < textures.Length)
							{
								textures[i] = tempRenderer.material.mainTexture as Texture2D;
								
								// A texture in any other format stays in the array but stops
								// further collecting; `Brush` skips it later.
								if(textures[i].format != TextureFormat.ARGB32 &&
									textures[i].format != TextureFormat.RGB24)
								{
									break;
								}
								
								// Pixel coordinates come from the first hit only. Every collected
								// layer is painted at that same pixel position.
								if(i == 0)
								{
									textures[0] = tempRenderer.material.mainTexture as Texture2D;
									
									pixelUV = hit.textureCoord;
									pixelUV.x *= textures[0].width;
									pixelUV.y *= textures[0].height;
								}
							}
						}
						
						// A new touch records the start pixel and moves to the next brush color,
						// so each stroke gets a new color.
						if(Input.touches[0].phase == TouchPhase.Began)
						{
							dragStart.x = Mathf.Round(pixelUV.x);
							dragStart.y = Mathf.Round(pixelUV.y);
							
							SelectIndexColor();
							
							if(sound_Touch != null) sound_Touch.Stop();
							timerChecker.SendMessage("TimerStop", SendMessageOptions.DontRequireReceiver);
						}
						if(Input.touches[0].phase == TouchPhase.Moved)
						{
							// A move whose touch began off any surface draws nothing.
							if(dragStart == Vector2.zero) return;
							
							dragEnd.x = Mathf.Round(pixelUV.x);
							dragEnd.y = Mathf.Round(pixelUV.y);
		                    
							i = 0;
							foreach(Texture2D tex in textures)
							{
								if(tex != null) Brush(dragEnd , preDrag, tex);
							}
							
							// The sound starts only when it is not already playing and the pointer
							// has moved from the start pixel. The touch effect spawns at the first
							// hit point then.
							if(sound_Touch != null && sound_Touch.isPlaying == false && dragStart != dragEnd) 
							{
								sound_Touch.Play();
								
								if(effect_Touch != null) Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
							}
						}
						if(Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
						{
							dragStart = Vector2.zero;
							dragEnd = Vector2.zero;
							if (RefleshMode) SetClearTexture();
							
							if(sound_Touch != null) sound_Touch.Stop();
							timerChecker.SendMessage("TimerStart", SendMessageOptions.DontRequireReceiver);
						}	
						
						// The next frame's segment starts from this pixel. After a release it is
						// zero again, so the next stroke does not connect to the old one.
						preDrag = dragEnd;           
					}
				}
			}
			else
			{
				mouse = Input.mousePosition;
				
				RaycastHit[] hits = null;
				hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100f);
					
				if(hits.Length == 0)
				{
					if(dragStart != Vector2.zero)
					{
						if (RefleshMode) SetClearTexture();
						
						if(sound_Touch != null) sound_Touch.Stop();
						timerChecker.SendMessage("TimerStart", SendMessageOptions.DontRequireReceiver);
					}
					dragStart	= Vector2.zero;
					dragEnd		= Vector2.zero;
					preDrag		= dragEnd;	
				}else
				{
					if(Time.timeScale == 0) return;
					
					RaycastHit hit = new RaycastHit();			
					Array.Clear(textures, 0, textures.Length);
					for(i=0; i<hits.Length; i++)
					{
						hit = hits[i];
					
						if(hit.transform.gameObject.tag == "CollisionBox")
						{
							return;
						}
						
						tempRenderer		= hit.collider.renderer;
						tempMeshCollider	= hit.collider as MeshCollider;
						
						if (tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null) 
						{
							break;
						}
						
						if(i < textures.Length)
						{
							textures[i] = tempRenderer.material.mainTexture as Texture2D;
							
							if(textures[i].format != TextureFormat.ARGB32 &&
								textures[i].format != TextureFormat.RGB24)
							{
								break;
							}
							
							if(i == 0)
							{
								textures[0] = tempRenderer.material.mainTexture as Texture2D;
								
								pixelUV = hit.textureCoord;
								pixelUV.x *= textures[0].width;
								pixelUV.y *= textures[0].height;
							}
						}
					}
					
					// The "t" key fills the picture with `resetColor` on non-mobile platforms.
					if(Input.GetKeyDown("t")) SetClearPicture();
					
					// Pressing the left mouse button acts like a touch that has begun.
					if(Input.GetKeyDown("mouse 0"))
					{
		                dragStart.x = Mathf.Round(pixelUV.x);
		                dragStart.y = Mathf.Round(pixelUV.y);
						
						SelectIndexColor();
						
						if(sound_Touch != null) sound_Touch.Stop();
						timerChecker.SendMessage("TimerStop", SendMessageOptions.DontRequireReceiver);
					}else if(Input.GetKey("mouse 0"))
					{				
						// Holding the button without a recorded start only stops the sound.
						if(dragStart == Vector2.zero)
						{
							if(sound_Touch != null) sound_Touch.Stop();					
							return;
						}
						
		                dragEnd.x = Mathf.Round(pixelUV.x);
		                dragEnd.y = Mathf.Round(pixelUV.y);
	                    
						i = 0;
						foreach(Texture2D tex in textures)
						{
							if(tex != null) Brush(dragEnd , preDrag, tex);
						}
						
						if(sound_Touch != null && sound_Touch.isPlaying == false && dragStart != dragEnd) 
						{
							sound_Touch.Play();
							
							if(effect_Touch != null) Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
						}
					}
					
					// Releasing the button ends the stroke only if one was in progress.
					if(Input.GetKeyUp("mouse 0")  && dragStart != Vector2.zero)
					{
						dragStart = Vector2.zero;
						dragEnd = Vector2.zero;
						if (RefleshMode) SetClearTexture();
						
						if(sound_Touch != null) sound_Touch.Stop();	
						timerChecker.SendMessage("TimerStart", SendMessageOptions.DontRequireReceiver);	
					}
					
					preDrag = dragEnd;
				}
			}
		}
	}
	
	/// <summary>
	/// Advances the color index and wraps around: with 3 colors it goes 0→1→2→0. Since it runs
	/// before the first stroke, that stroke uses `drawColors[1]` when there are two or more colors.
	/// </summary>
	public virtual void SelectIndexColor()
	{
		if(indexColor >= drawColors.Length-1)
			indexColor = 0;
		else
			indexColor++;
	}
	
	public virtual void DragReset(){
		dragStart	= Vector2.zero;
		dragEnd		= Vector2.zero;
		preDrag		= Vector2.zero;
	}
	
	/// <summary>
	/// Only records the screen position; it reads the first touch on Android and the mouse position
	/// elsewhere.
	/// </summary>
	public virtual void DragStart(){
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0) mouse = Input.touches[0].position;	
		}
		else
			mouse = Input.mousePosition;
	}
	
    /// <summary>
    /// `Brush` sets the anti-alias samples, then passes the segment, the brush width and hardness,
    /// and the current color to `Drawing.PaintLine`. `Apply` uploads the changed pixels so they
    /// become visible.
    /// </summary>
    public virtual void Brush(Vector2 p1, Vector2 p2, Texture2D tex) {
		if(tex.format != TextureFormat.ARGB32 &&
			tex.format != TextureFormat.RGB24)
		{
			return;
		}
		
		Drawing.NumSamples = AntiAlias;
        // A zero previous point means a stroke has just begun, so the line collapses to a single
        // point.
        if (p2 == Vector2.zero) p2 = p1;
        Drawing.PaintLine(p1, p2, brush.width, drawColors[indexColor], brush.hardness, tex);
        tex.Apply();
    }
	
    public virtual void BrushStart(Vector2 p1, Texture2D tex) {
		if(tex.format != TextureFormat.ARGB32 &&
			tex.format != TextureFormat.RGB24)
		{
			return;
		}
		
		Drawing.NumSamples = AntiAlias;
		Drawing.Paint(p1, brush.width, drawColors[indexColor], brush.hardness, tex);
        tex.Apply();
    }
	
    /// <summary>
    /// Always draws in white on the shared paint copy, whatever `resetColor` is set to.
    /// </summary>
    public virtual void Eraser(Vector2 p1, Vector2 p2) {
		Drawing.NumSamples = AntiAlias;
        if (p2 == Vector2.zero) p2 = p1;
        Drawing.PaintLine(p1, p2, eraser.width, Color.white, eraser.hardness, clone_PaintTexture);
        clone_PaintTexture.Apply();
    }
    
    /// <summary>
    /// Replaces the clear overlay with a new copy of `clearTex`, which undoes anything drawn on it.
    /// </summary>
    public virtual void SetClearTexture()
    {
		Debug.Log("SetClearTexture");
		
		if (clearTex != null)
		{
			// The old copy is destroyed first so that repeated strokes do not pile up texture
			// objects.
			if (clone_ClearTexture != null) Destroy(clone_ClearTexture);
			//복제된 Texture 생성
      		clone_ClearTexture = (Texture2D) Instantiate(clearTex, new Vector3(0,0,0), Quaternion.identity);    
			
			//리플레시 이미지를 사용해서 도화지 사용
      		if(obj_ClearPlane != null) obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
	
			for (int i=0;i<obj_ClearPlanes.Length;i++)
			{				
				obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
			}
		}
	}
	
    /// <summary>
    /// Fills the shared paint copy and the `tex` field with `resetColor`, using 32 samples. In this
    /// class, only the tutorial branch of `Update` assigns `tex`.
    /// </summary>
    public virtual void SetClearPicture()
	{
		Drawing.NumSamples = Samples.Samples32;
		Drawing.PaintAllTexture(resetColor, eraser.hardness, clone_PaintTexture);		//배경은 resetColor를 사용해서 모두 칠함, 기본값 :white
        clone_PaintTexture.Apply();
		
        if(tex != null)
        {
	        Drawing.PaintAllTexture(resetColor, eraser.hardness, tex);
	        tex.Apply();
        }
    }
	
	private void PaintStart()
	{
		bStart = true;
	}
	
	private void PaintStop()
	{
		bStart = false;
	}
}
