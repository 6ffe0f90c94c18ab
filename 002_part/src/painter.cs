/*
 * Paints finger or mouse strokes onto the textures of mesh-collider surfaces that a ray from this
 * object's camera hits, so the component must sit on a Camera object. Start calls ResetData, which
 * gives every paint plane one shared copy of baseTex and every clear plane one shared copy of
 * clearTex. Each frame, Update finds the pixel under the pointer. A press picks the next colour, a
 * drag paints a line from the last frame's point to the current one, and a release can restore the
 * overlay copy. Tutorial mode instead follows DrawFinger and paints without colour changes.
 */
using UnityEngine;

[System.Serializable]
public class painter : MonoBehaviour{

	public Texture2D baseTex;
	public Texture2D clearTex;
	public GameObject obj_PaintPlane;
	public GameObject obj_LinkPaintPlane;
	public GameObject[] obj_LinkPaintPlanes;
	public GameObject obj_ClearPlane;
	public GameObject[] obj_ClearPlanes;
	public AudioSource sound_Touch;
   	public Transform effect_Touch;
	private Texture2D clone_PaintTexture;
	private Texture2D clone_ClearTexture;
	private Vector2 dragStart;
	private Vector2 dragEnd;
	
	/// <summary>
	/// Copied into Drawing.NumSamples before every paint, because SetClearPicture changes that
	/// shared value.
	/// </summary>
	public Samples AntiAlias = Samples.Samples4;
	public ToolPaint tool = ToolPaint.Brush;
	/// <summary>
	/// Must hold at least one colour, or Brush indexes past the end.
	/// </summary>
	public Color[] drawColors;
	public Color resetColor = Color.white;
	public LineTool lineTool;
	public BrushTool brush;
	public EraserTool eraser;

	/// <summary>
	/// When true, each finished stroke swaps in a fresh copy of clearTex, undoing paint on the
	/// overlay planes.
	/// </summary>
	public bool RefleshMode = true;
	
	public bool TutorialMode;
	public Transform DrawFinger;
	/// <summary>
	/// Pixel point from the previous frame. Zero means there is no previous point, so Brush paints
	/// a single dot.
	/// </summary>
	private Vector2 preDrag;
	private Vector2 mouse;
	
	public RaycastHit hit;
	
	public Renderer tempRenderer;
	public MeshCollider tempMeshCollider;
	public Texture2D tex;
	
	/// <summary>
	/// Its length caps how many stacked hit surfaces one stroke paints.
	/// </summary>
	public Texture2D[] textures;
	
	private Vector2 pixelUV;
	
	private Texture2D tempTex;
	
	private int indexColor;
	
	/// <summary>
	/// Update does nothing until this is set true.
	/// </summary>
	public bool bStart;

	public void Start()
	{
		ResetData();

	}

	/// <summary>
	/// All linked planes share one clone, so paint on one shows on all. obj_LinkPaintPlanes must be
	/// non-null, and obj_ClearPlane must be set whenever clearTex is.
	/// </summary>
	public void ResetData()
	{
		clone_PaintTexture = (Texture2D)Instantiate(baseTex, new Vector3(0, 0, 0), Quaternion.identity);
		if(obj_PaintPlane != null)	obj_PaintPlane.renderer.material.mainTexture = clone_PaintTexture;
		if(obj_LinkPaintPlane != null)	obj_LinkPaintPlane.renderer.material.mainTexture = clone_PaintTexture;
		int i;
		
		if(obj_LinkPaintPlanes.Length != 0)
		{
			
			for(i = 0; i < obj_LinkPaintPlanes.Length; i++)
				obj_LinkPaintPlanes[i].renderer.material.mainTexture = clone_PaintTexture;
		}
		
		if(clearTex != null)
		{
			clone_ClearTexture = (Texture2D)Instantiate(clearTex, new Vector3(0, 0, 0), Quaternion.identity);
			obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
		
			for(i = 0; i < obj_ClearPlanes.Length; i++)
				obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
		}
	}

	//See if the mouse is over any colliders we've specified
	
	public void Update()
	{
		if(!bStart)
			return;
			
		if(TutorialMode == true)
		{
			// Projects the guide finger to screen space and uses it as the pointer.
			mouse = camera.WorldToScreenPoint(DrawFinger.position);
			
			if(!Physics.Raycast(camera.ScreenPointToRay (mouse), out hit))
				return;
			
			// A zero time scale pauses painting.
			if(Time.timeScale == 0)
				return;
			
			tempRenderer = hit.collider.renderer;
			tempMeshCollider = hit.collider as MeshCollider;
			
			// textureCoord is only meaningful on a MeshCollider, so other hits are skipped.
			if((tempRenderer == null) || (tempRenderer.sharedMaterial == null) || (tempRenderer.sharedMaterial.mainTexture == null) || (tempMeshCollider == null))
				return;
			
			tex = tempRenderer.material.mainTexture as Texture2D;
			// UV is scaled to pixels. For example, UV (0.25, 0.5) on a 512x256 texture gives (128,
			// 128).
			pixelUV = hit.textureCoord;
			pixelUV.x *= tex.width;
			pixelUV.y *= tex.height;
			dragEnd.x = Mathf.Round(pixelUV.x);
			dragEnd.y = Mathf.Round(pixelUV.y);
			Brush(dragEnd, preDrag, tex);
			preDrag = dragEnd;
		}
		else
		{
			int i = 0;
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(Input.touchCount > 0)
				{
					mouse = Input.touches[0].position;

					RaycastHit[] hits;
					hits = null;
					hits = Physics.RaycastAll (camera.ScreenPointToRay (mouse), 100.0f); 
					// Clearing the points here stops the next stroke from joining a line to where
					// the pointer left the surfaces.
					if (hits.Length==0)
					{
						if(dragStart != Vector2.zero)
						{
							if(RefleshMode == true)
								SetClearTexture();
							if(sound_Touch != null)
								sound_Touch.Stop();
						}
						dragStart = Vector2.zero;
						dragEnd = Vector2.zero;
						preDrag = dragEnd;
					}
					else
					{
						if(Time.timeScale == 0)
							return;
			
						RaycastHit hit1;
						hit1 = new RaycastHit();
						System.Array.Clear(textures, 0, textures.Length);
						for (i=0; i<hits.Length; i++) {
							hit1 = hits[i];
							// A hit tagged CollisionBox blocks painting for the whole frame, even
							// if paintable hits come before it.
							if(hit1.transform.gameObject.tag == "CollisionBox")
								return;
														
							tempRenderer = hit1.collider.renderer;
							tempMeshCollider = hit1.collider as MeshCollider;
							
							// Collection stops at the first unpaintable hit, so deeper surfaces
							// are ignored.
							if((tempRenderer == null) || (tempRenderer.sharedMaterial == null) || (tempRenderer.sharedMaterial.mainTexture == null) || (tempMeshCollider == null))
							{
								break;
							}
							
							if(i < textures.Length)
							{
								textures[i] = tempRenderer.material.mainTexture as Texture2D;
								if(textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32)
								{
									break;
								}
								
								// Only the first hit sets pixelUV. Every collected layer is
								// painted at those same pixel coordinates.
								if(i == 0)
								{
									textures[0] = tempRenderer.material.mainTexture as Texture2D;
									pixelUV = hit1.textureCoord;
									pixelUV.x *= textures[0].width;
									pixelUV.y *= textures[0].height;
								}
							}
						}
					
						if(Input.touches[0].phase == TouchPhase.Began)
						{
							dragStart.x = Mathf.Round(pixelUV.x);
							dragStart.y = Mathf.Round(pixelUV.y);
							SelectIndexColor();
							if(sound_Touch != null)
								sound_Touch.Stop();
						}
					
						if(Input.touches[0].phase == TouchPhase.Moved)
						{
							// A zero dragStart means the stroke did not begin over a surface. A
							// stroke starting exactly at pixel (0,0) is treated the same way.
							if(dragStart == Vector2.zero)
								return;
							
							dragEnd.x = Mathf.Round(pixelUV.x);
							dragEnd.y = Mathf.Round(pixelUV.y);
							for(i = 0; i < textures.Length;i++)
								if(textures[i] != null)	
									Brush(dragEnd, preDrag, textures[i]);
												
							// Sound and touch effect start together only when the clip is not
							// playing, so effects spawn at most once per clip length.
							if(sound_Touch != null && sound_Touch.isPlaying == false && dragStart != dragEnd)
							{
								sound_Touch.Play();
							
								if(effect_Touch != null)
								{
									Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
								}
							}
						}
					
						if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
						{
							dragStart = Vector2.zero;
							dragEnd = Vector2.zero;
							if(RefleshMode == true)
								SetClearTexture();
							if(sound_Touch != null)
								sound_Touch.Stop();
						}
						// Remembered so the next frame's segment starts here.
						preDrag = dragEnd;
					}
				}
			}
			else
			{
				mouse = Input.mousePosition;
			
				RaycastHit[] hits;
				hits = null;
				hits = Physics.RaycastAll (camera.ScreenPointToRay (mouse), 100.0f); 
				if (hits.Length==0)
				{
					if(dragStart != Vector2.zero)
					{
						if(RefleshMode == true)
							SetClearTexture();
						if(sound_Touch != null)
							sound_Touch.Stop();
					}
					dragStart = Vector2.zero;
					dragEnd = Vector2.zero;
					preDrag = dragEnd;
				}
				else
				{
					if(Time.timeScale == 0)
						return;
			
					RaycastHit hit2;
					hit2 = new RaycastHit();
					System.Array.Clear(textures, 0, textures.Length);
					for (i=0; i<hits.Length; i++) {
						hit2 = hits[i];
						if(hit2.transform.gameObject.tag == "CollisionBox")
							return;
														
						tempRenderer = hit2.collider.renderer;
						tempMeshCollider = hit2.collider as MeshCollider;
							
						if((tempRenderer == null) || (tempRenderer.sharedMaterial == null) || (tempRenderer.sharedMaterial.mainTexture == null) || (tempMeshCollider == null))
						{				
							break;
						}
							
						if(i < textures.Length)
						{
							textures[i] = tempRenderer.material.mainTexture as Texture2D;
							if(textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32)
							{
								break;
							}
								
							if(i == 0)
							{
								textures[0] = tempRenderer.material.mainTexture as Texture2D;
								pixelUV = hit2.textureCoord;
								pixelUV.x *= textures[0].width;
								pixelUV.y *= textures[0].height;
							}
						}
					}
					// Because this sits inside the hit branch, the key clears the picture only
					// while the cursor is over some collider.
					if(Input.GetKeyDown ("t"))
					{
						SetClearPicture();
					}
					if(Input.GetKeyDown ("mouse 0"))
					{
						dragStart.x = Mathf.Round(pixelUV.x);
						dragStart.y = Mathf.Round(pixelUV.y);
						SelectIndexColor();
						if(sound_Touch != null)
							sound_Touch.Stop();
					}
					else if(Input.GetKey ("mouse 0"))
					{
						// Holding the button after pressing off-surface paints nothing and keeps
						// the sound silent.
						if(dragStart == Vector2.zero)
						{
							if(sound_Touch != null)
								sound_Touch.Stop();
							return;
						}
						dragEnd.x = Mathf.Round(pixelUV.x);
						dragEnd.y = Mathf.Round(pixelUV.y);
						for(i = 0; i < textures.Length;i++)
							if(textures[i] != null)
								Brush(dragEnd, preDrag, textures[i]);
												
						if(sound_Touch != null && sound_Touch.isPlaying == false && dragStart != dragEnd)
						{
							sound_Touch.Play();
							
							if(effect_Touch != null)
							{
								Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
							}
						}
					}
					// The dragStart check skips release handling for presses that never started a
					// stroke.
					if(Input.GetKeyUp ("mouse 0") && dragStart != Vector2.zero)
					{
						dragStart = Vector2.zero;
						dragEnd = Vector2.zero;
						if(RefleshMode == true)
							SetClearTexture();
						if(sound_Touch != null)
							sound_Touch.Stop();
					}
					preDrag = dragEnd;
				}
			}
		}
	}
 
 	/// <summary>
 	/// Cycles through drawColors. With three colours the index goes 0→1→2→0. The first press
 	/// already advances it, so the first stroke uses index 1.
 	/// </summary>
 	public void SelectIndexColor()
 	{
 		if(indexColor >= drawColors.Length-1)
 			indexColor = 0;
 		else
 			indexColor ++;
 	}


	public void DragReset()
	{
		dragStart = Vector2.zero;
		dragEnd = Vector2.zero;
		preDrag = Vector2.zero;
	}
	
	/// <summary>
	/// Only Android reads touches here. iPhone falls back to mousePosition, unlike in Update.
	/// </summary>
	public void DragStart()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
				mouse = Input.touches[0].position;
		}
		else
			mouse = Input.mousePosition;
	}	
	
	/// <summary>
	/// A zero p2 becomes p1, so the first segment of a stroke is a dot. Apply uploads the pixels
	/// once per texture per call.
	/// </summary>
	public void Brush(Vector2 p1, Vector2 p2, Texture2D tex)
	{
		if(tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32)
			return;
		
		Drawing.NumSamples = AntiAlias;
		if(p2 == Vector2.zero)
			p2 = p1;
			
		Drawing.PaintLine(p1, p2, brush.width, drawColors[indexColor], brush.hardness, tex);
		tex.Apply();
	}
	
	public void BrushStart(Vector2 p1, Texture2D tex)
	{
		if(tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32)
			return;
		Drawing.NumSamples = AntiAlias;
		Drawing.Paint(p1, brush.width, drawColors[indexColor], brush.hardness, tex);
		tex.Apply();
	}
	
	/// <summary>
	/// Paints white onto the clone that the planes display.
	/// </summary>
	public void Eraser(Vector2 p1, Vector2 p2)
	{
		Drawing.NumSamples = AntiAlias;
		if(p2 == Vector2.zero)
			p2 = p1;
			
		Drawing.PaintLine(p1, p2, eraser.width, Color.white, eraser.hardness, clone_PaintTexture);
		clone_PaintTexture.Apply();
	}
	
	
	/// <summary>
	/// Each call makes a new copy of clearTex and points every clear plane at it.
	/// </summary>
	public void SetClearTexture()
	{
		Debug.Log("SetClearTexture");
	    
		if(clearTex != null)
		{
			if(clone_ClearTexture != null)
				Destroy(clone_ClearTexture);
			clone_ClearTexture = (Texture2D)Instantiate(clearTex, new Vector3(0, 0, 0), Quaternion.identity);
			if(obj_ClearPlane != null)
				obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
		
			for(int i0 = 0; i0 < obj_ClearPlanes.Length; i0++)
				obj_ClearPlanes[i0].renderer.material.mainTexture = clone_ClearTexture;
		}
	}
	
	/// <summary>
	/// Fills the displayed copy of baseTex and the last tutorial-hit texture with resetColor. The static sample count
	/// stays at 32 until the next Brush call sets it again.
	/// </summary>
	public void SetClearPicture()
	{
		Drawing.NumSamples = Samples.Samples32;
		Drawing.PaintAllTexture(resetColor, eraser.hardness, clone_PaintTexture);
		clone_PaintTexture.Apply();
		if(tex != null)
		{
			Drawing.PaintAllTexture(resetColor, eraser.hardness, tex);
			tex.Apply();
		}
	}
	
}

/// <summary>
/// Serializable, so its fields show and save in the Inspector when held as a component field.
/// </summary>
[System.Serializable]
public class LineTool
{
	public float width = 1;
}

[System.Serializable]
public class EraserTool
{
	public float width = 1;
	public float hardness = 1;
}

[System.Serializable]
public class BrushTool
{
	public float width = 1;
	public float hardness;
	public float spacing = 10;
}
 
[System.Serializable]
public class Stroke2
{
	public bool enabled;
	public float width = 1;
}
