/*
 * Paints on textured meshes. Each frame it ray-casts the touch or mouse position, turns the hit UV
 * into pixel coordinates and draws a line from the previous frame's point in the selected colour.
 * ResetData gives the paint plane and its linked planes one shared runtime copy of baseTex, and
 * gives the clear planes a copy of clearTex. Painting runs only while bStart is set by PaintStart
 * and cleared by PaintStop. Releasing a stroke can restore the clear overlay and end tutorial
 * mode.
 */
using System;
using System.Linq;
using UnityEngine;


[System.Serializable]
public class s205C2_Painter : MonoBehaviour {
public Texture2D baseTex;

public Texture2D clearTex;

public GameObject obj_PaintPlane;

public GameObject obj_LinkPaintPlane;

public GameObject[] obj_LinkPaintPlanes;

public GameObject obj_ClearPlane;

public GameObject[] obj_ClearPlanes;

public AudioSource sound_Touch;

public Transform effect_Touch;

public GameObject effect_drawing;

Texture2D clone_PaintTexture;

Texture2D clone_ClearTexture;

Vector2 dragStart;

Vector2 dragEnd;

public Samples AntiAlias=Samples.Samples4;

public ToolPaint_s205C2 tool=ToolPaint_s205C2.Brush;

public Color[] drawColors;

public Color resetColor=Color.white;

public LineTool_s205C2 lineTool;

public BrushTool_s205C2 brush;

public EraserTool_s205C2 eraser;

public bool RefleshMode = true;

Vector2 preDrag;

Vector2 mouse;

public RaycastHit hit = new RaycastHit();

public Renderer tempRenderer;

public MeshCollider tempMeshCollider;

public Texture2D tex;

public Texture2D[] textures;

Vector2 pixelUV;

Texture2D tempTex;

int indexColor;

public bool bStart;

public bool TutorialMode = false;

public Transform DrawFinger;

public virtual void  Start (){
ResetData();
}

public virtual void  ResetData (){
// control additional planes with the same texture
clone_PaintTexture = (Instantiate (baseTex,new Vector3(0,0,0), Quaternion.identity) as Texture2D);;
if(obj_PaintPlane!=null)
obj_PaintPlane.renderer.material.mainTexture = clone_PaintTexture;
if(obj_LinkPaintPlane!=null)
obj_LinkPaintPlane.renderer.material.mainTexture = clone_PaintTexture;
int i = 0;
if(obj_LinkPaintPlanes.Length > 0)
{
for(i=0;i<obj_LinkPaintPlanes.Length;i++)
obj_LinkPaintPlanes[i].renderer.material.mainTexture= clone_PaintTexture;
}
// init clear texture
if(clearTex!=null)
{
clone_ClearTexture = (Instantiate (clearTex,new Vector3(0,0,0), Quaternion.identity) as Texture2D);;
obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
for(i=0;i<obj_ClearPlanes.Length;i++)
obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
}
}

public virtual void  Update (){
// While painting is off, effect_drawing receives StopDrag every frame; while it is on, it receives
// StartDrag every frame.
if(!bStart)
{
effect_drawing.SendMessage("StopDrag" , SendMessageOptions.DontRequireReceiver);
return;
}
else
effect_drawing.SendMessage("StartDrag" , SendMessageOptions.DontRequireReceiver);
int i = 0;
if( Application.platform==RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer)
{
if( Input.touchCount>0) {
mouse=Input.touches[ 0 ].position;
RaycastHit[] hits =null;
hits = Physics.RaycastAll(this.camera.ScreenPointToRay(mouse), 100);
// With no hit the stroke is dropped. Zeroing preDrag makes the next Brush paint a fresh dot
// instead of joining the old line.
if(hits.Length == 0)
{
	dragStart=Vector2.zero;	
	dragEnd=Vector2.zero;
	preDrag=dragEnd;
	tempRenderer=null;
	tempMeshCollider=null;
	textures[0]=null;
	sound_Touch.Stop();
}
else
{
	if(Time.timeScale == 0)
		return;
	RaycastHit hit = new RaycastHit();
	Array.Clear(textures, 0, textures.Length);
	for (i = 0; i < hits.Length; i++) 
	{
		hit = hits[i];
		// A CollisionBox anywhere among the hits blocks painting for the whole frame.
		if(hit.transform.gameObject.tag == "CollisionBox")
		return;
		tempRenderer=hit.collider.renderer;
		tempMeshCollider = hit.collider as MeshCollider;
		// The scan stops at the first hit that lacks a textured mesh collider, keeping the
		// textures already collected.
		if ((tempRenderer == null ||  tempRenderer.sharedMaterial == null|| tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null))
		{
			break;
		}
		// Each hit's texture is stored while the array has room, but only the first hit sets
		// pixelUV. For example, UV (0.25,0.5) on a 512x256 texture gives pixel (128,128).
		if(i < textures.Length)
		{
			textures[i]=tempRenderer.material.mainTexture  as Texture2D;
			if(textures[i].format!=TextureFormat.ARGB32&&textures[i].format!=TextureFormat.RGBA32)
			{
				break;
			}
			else
			{
				if(i == 0)
				{
					textures[0]=tempRenderer.material.mainTexture  as Texture2D;
		 			pixelUV=hit.textureCoord;	
		 			pixelUV.x=pixelUV.x*textures[0].width;
				 	pixelUV.y=pixelUV.y*textures[0].height;
				}
			} 
		}
	}
		
 	// The press position is rounded to whole pixels and kept as dragStart.
 	if(Input.touches[ 0 ].phase == TouchPhase.Began)
 	{
		dragStart.x=Mathf.Round(pixelUV.x);
	 	dragStart.y=Mathf.Round(pixelUV.y);
	 	Debug.Log ("color : "+indexColor);
	 	if(sound_Touch!=null)
	 	sound_Touch.Stop();
	}
 	if(Input.touches[ 0 ].phase == TouchPhase.Moved) {
		dragEnd.x=Mathf.Round(pixelUV.x);
		dragEnd.y=Mathf.Round(pixelUV.y);
		// Every collected texture receives the same segment, in the pixel coordinates of
		// textures[0].
		for(i=0;i<textures.Length;i++)
		if(textures[i]!=null)
		{
			Brush(dragEnd,preDrag,textures[i]);
			if(sound_Touch!=null && !sound_Touch.isPlaying && dragStart !=dragEnd)
			{
			sound_Touch.Play();
			if(effect_Touch!=null)
			Instantiate (effect_Touch, hits[0].point,effect_Touch.rotation);
			}
		}
	}
	
 	if(Input.touches[ 0 ].phase == TouchPhase.Ended) {
	 	dragStart=Vector2.zero;	
	 	dragEnd=Vector2.zero;	
	 	if(RefleshMode)
	 	SetClearTexture();
	 	
	 	if(sound_Touch!=null)
	 	sound_Touch.Stop();
	 	
	 	if(TutorialMode)
	 	{
	 	TutorialMode = false;
	 	bStart = false;
	 	}
	 }
		// The next frame's segment starts where this one ended. After a release this is zero, so
		// the next stroke begins with a dot.
		preDrag=dragEnd;
	}
	}		 	 
}
else
{
mouse= Input.mousePosition;
RaycastHit[] hitsA =null;
hitsA = Physics.RaycastAll(this.camera.ScreenPointToRay(mouse), 100);
if(hitsA.Length == 0)
{
	dragStart=Vector2.zero;	
	dragEnd=Vector2.zero;
	preDrag=dragEnd;
	tempRenderer=null;
	tempMeshCollider=null;
	textures[0]=null;
	sound_Touch.Stop();
}
else
{
	if(Time.timeScale == 0)
		return;
	RaycastHit hitB = new RaycastHit();
	Array.Clear(textures, 0, textures.Length);
	for (i = 0; i < hitsA.Length; i++) 
	{
		hitB = hitsA[i];
		if(hitB.transform.gameObject.tag == "CollisionBox")
		return;
		tempRenderer=hitB.collider.renderer;
		tempMeshCollider = hitB.collider as MeshCollider;
		if ((tempRenderer == null ||  tempRenderer.sharedMaterial == null|| tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null))
		{
			break;
		}
		if(i < textures.Length)
		{
			textures[i]=tempRenderer.material.mainTexture  as Texture2D;
			if(textures[i].format!=TextureFormat.ARGB32&&textures[i].format!=TextureFormat.RGBA32)
			{
				break;
			}
			else
			{
				if(i == 0)
				{
					textures[0]=tempRenderer.material.mainTexture  as Texture2D;
		 			pixelUV=hitB.textureCoord;	
		 			pixelUV.x=pixelUV.x*textures[0].width;
				 	pixelUV.y=pixelUV.y*textures[0].height;
				}
			} 
		}
	}
	
	// The t key fills the picture with resetColor.
	if (Input.GetKeyDown ("t")) {SetClearPicture();}
		
 	// A press only records dragStart, and holding draws. Both use else-if, so the press frame
 	// itself paints nothing.
 	if(Input.GetKeyDown("mouse 0")) {
		dragStart.x=Mathf.Round(pixelUV.x);
	 	dragStart.y=Mathf.Round(pixelUV.y);
	 	if(sound_Touch!=null)
	 	sound_Touch.Stop();
	}else if(Input.GetKey("mouse 0")) {
		dragEnd.x=Mathf.Round(pixelUV.x);
		dragEnd.y=Mathf.Round(pixelUV.y);
		for(i=0;i<textures.Length;i++)
		if(textures[i]!=null)
		{
			Brush(dragEnd,preDrag,textures[i]);
			if(sound_Touch!=null && !sound_Touch.isPlaying && dragStart !=dragEnd)
			{
			sound_Touch.Play();
			if(effect_Touch!=null)
			Instantiate (effect_Touch, hitsA[0].point,effect_Touch.rotation);
			}
		}
	}
	
 	// Release handling runs only if this stroke recorded a nonzero dragStart or dragEnd.
 	if(Input.GetKeyUp("mouse 0") != false && (dragStart != Vector2.zero || dragEnd != Vector2.zero)) {
	 	dragStart=Vector2.zero;	
	 	dragEnd=Vector2.zero;	
	 	if(RefleshMode)
	 	SetClearTexture();
	 	
	 	if(sound_Touch!=null)
	 	sound_Touch.Stop();
	 	
	 	if(TutorialMode)
	 	{
	 	TutorialMode = false;
	 	bStart = false;
	 	}
	 }
		preDrag=dragEnd;
	}
 }
}


public virtual void  SelectIndexColor (){	
	// Colours cycle and wrap: with three colours the index goes 0, 1, 2, 0.
	if(indexColor >= drawColors.Length-1)
	indexColor = 0;
	else
	indexColor++;
}

public virtual void  DragReset (){
dragStart=new Vector2(0, 0);
dragEnd=new Vector2(0, 0);
preDrag=new Vector2(0, 0);
}

public virtual void  DragStart (){
if( Application.platform==RuntimePlatform.Android)
{
	if( Input.touchCount>0)
	mouse =Input.touches[ 0 ].position;
}else
	mouse= Input.mousePosition;
}

public virtual void  Brush ( Vector2 p1 ,  Vector2 p2 ,  Texture2D tex  ){
if(tex.format!=TextureFormat.ARGB32&&tex.format!=TextureFormat.RGBA32)
return;
Drawing.NumSamples = AntiAlias;
// A zero p2 means there is no previous point, so a single spot is painted instead of a line from
// the origin.
if(p2 == Vector2.zero) 
p2 = p1;
Drawing.PaintLine(p1, p2,
brush.width,
drawColors[indexColor],
brush.hardness,tex);
// Apply uploads the changed pixels so the renderer shows them.
tex.Apply();
}

public virtual void  BrushStart ( Vector2 p1 ,  Texture2D tex  ){
if(tex.format!=TextureFormat.ARGB32&&tex.format!=TextureFormat.RGBA32)
return;
// Paints one spot with the same brush settings as Brush.
Drawing.NumSamples = AntiAlias;
Drawing.Paint(p1,
brush.width,
drawColors[indexColor],
brush.hardness,tex);
tex.Apply();
}

public virtual void  Eraser ( Vector2 p1 ,  Vector2 p2  ){
// Draws in white with the eraser's width and hardness onto the runtime clone.
Drawing.NumSamples = AntiAlias;
if(p2 ==Vector2.zero) 
p2 = p1; //Prevent zero length lines from acting like infinite length lines
Drawing.PaintLine(p1, p2,
eraser.width,
Color.white,
eraser.hardness,clone_PaintTexture);
clone_PaintTexture.Apply();
}

public virtual void  SetClearTexture (){
Debug.Log("SetClearTexture");
if(clearTex!=null)
{
// A fresh copy of clearTex replaces the overlay, so marks made on the previous copy disappear.
if(clone_ClearTexture!=null)
Destroy(clone_ClearTexture);
clone_ClearTexture = (Instantiate (clearTex,new Vector3(0,0,0), Quaternion.identity) as Texture2D);
if(obj_ClearPlane!=null)
obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
for(var i = 0; i < obj_ClearPlanes.Length; i++)
obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
}
}

public virtual void  SetClearPicture (){
// Uses 32 samples for the fill, then restores nothing, so the next Brush call sets AntiAlias
// again.
Drawing.NumSamples = Samples.Samples32;
Drawing.PaintAllTexture(
resetColor,
eraser.hardness,clone_PaintTexture);
clone_PaintTexture.Apply();
if(tex!=null)
{
Drawing.PaintAllTexture(
resetColor,
eraser.hardness,tex);
tex.Apply();
}
}

void  PaintStart (){
// Enables the per-frame input handling in Update.
bStart = true;
}

void  PaintStop (){
// Also forgets the stroke and the hit texture, so resuming starts a new line.
bStart = false;
dragStart=Vector2.zero;	
dragEnd=Vector2.zero;
preDrag=dragEnd;
tempRenderer=null;
tempMeshCollider=null;
textures[0]=null;
effect_drawing.SendMessage("StopDrag" , SendMessageOptions.DontRequireReceiver);
sound_Touch.Stop();

}

void  SetPaintColor ( int index  ){
// The index is not range-checked here; Brush reads drawColors with it.
indexColor = index;
}

void  SetPaintPlane ( GameObject paintPlane  ){
obj_PaintPlane = paintPlane;
// Rebuilding the clones gives the new plane a fresh copy of baseTex, so its earlier paint is
// replaced.
ResetData();
}

}
