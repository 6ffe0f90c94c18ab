/*
 * Lets the player paint onto copies of picture textures by dragging the mouse or a finger, or by
 * following a tutorial finger object. Each frame, Update raycasts from this object's camera and
 * turns the first hit's texture coordinate into a pixel point. It passes that point, with the
 * previous frame's point, to Brush, which draws an anti-aliased line through the Drawing helper on
 * every stacked texture that was hit. ResetData must run first: it clones baseTex and clearTex
 * onto the planes, so strokes never alter the source assets. Drag state is shared across frames,
 * and a zero vector means no stroke is active.
 */
using System;
using UnityEngine;

[Serializable]
public class painter_109_C3 : MonoBehaviour
{
    // Touch
    public bool bStart;
    /// <summary>
    /// When true, pressing down stamps one dot at the start point through BrushStart before any
    /// drag movement.
    /// </summary>
    public bool bDrawTouchStart;

    // Painting UV texture (Must be in Read/Write enabled)
    public Texture2D baseTex;
    /// <summary>
    /// When set, ResetData and SetClearTexture give the clear planes fresh copies of it; when null,
    /// those planes are left alone.
    /// </summary>
    public Texture2D clearTex;

    // One painting plane object for painting using component "Renderer"
    public GameObject obj_PaintPlane;
    public GameObject obj_LinkPaintPlane;
    /// <summary>
    /// Every entry receives the same cloned texture, so a stroke on one plane shows on all of them;
    /// ResetData dereferences each entry without a null check.
    /// </summary>
    public GameObject[] obj_LinkPaintPlanes;
    public GameObject obj_ClearPlane;
    public GameObject[] obj_ClearPlanes;

    /// <summary>
    /// Started while a drag moves, stopped on every press and release.
    /// </summary>
    public AudioSource sound_Touch;
    /// <summary>
    /// Spawned at the first hit point only when the touch sound starts again, not every frame.
    /// </summary>
    public Transform effect_Touch;

    // Cloned plane, Do Not Make public.
    Texture2D clone_PaintTexture;
    Texture2D clone_ClearTexture;

    /// <summary>
    /// Start of the current stroke in rounded texture pixels; Vector2.zero marks that no stroke is
    /// active, so movement and release handling skip.
    /// </summary>
    Vector2 dragStart;
    Vector2 dragEnd;

    // Anti Aliasing mode
    // (Low Quality = none/2X, Usable = 4X/8X, Slowly = High Quality) 
    public Samples AntiAlias = Samples.Samples4;

    // Painting tool
    public ToolPaint_109_C3 tool = ToolPaint_109_C3.Brush;

    // Painting colors
    public Color[] drawColors;   // Array for the colors.
    public Color resetColor = Color.white;       // Fill Color when reseting

    // Instance tools
    public LineTool lineTool;
    public BrushTool brush;
    public EraserTool eraser;

    // This mode will refresh the clear image while painting.
    public bool RefleshMode = true;

    // Test Mode for Tutorial
    public bool TutorialMode;
    public Transform DrawFinger;

    /// <summary>
    /// Pixel point from the previous frame; Brush treats zero as no previous point and paints a
    /// single dot instead of a line.
    /// </summary>
    Vector2 preDrag;

    Vector2 mouse;
    public RaycastHit hit;
    public Renderer tempRenderer;
    public MeshCollider tempMeshCollider;
    public Texture2D tex;
    /// <summary>
    /// Filled in raycast hit order, one texture per hit, so its length caps how many stacked
    /// surfaces one stroke paints; slots not reached in a frame are emptied.
    /// </summary>
    public Texture2D[] textures;
    Vector2 pixelUV;
    Texture2D tempTex;
    /// <summary>
    /// Index into drawColors for the current stroke, advanced by SelectIndexColor at each press.
    /// </summary>
    int indexColor;

    #region LOGIC

    public virtual void Start(){
        ResetData();
    }
    /// <summary>
    /// Instantiate copies the texture, so all painting goes to clone_PaintTexture and baseTex stays
    /// as loaded; calling this again drops earlier strokes by giving the planes a new copy.
    /// </summary>
    public virtual void ResetData(){
        // Clone the baseTex for painting, Do not affect orignal texture.
        clone_PaintTexture = (Texture2D)Instantiate(baseTex, new Vector3(0,0,0), Quaternion.identity);

        if(obj_PaintPlane != null) obj_PaintPlane.renderer.material.mainTexture = clone_PaintTexture;
        if(obj_LinkPaintPlane != null) obj_LinkPaintPlane.renderer.material.mainTexture = clone_PaintTexture;

        if(obj_LinkPaintPlanes.Length > 0){
            for(var i=0; i<obj_LinkPaintPlanes.Length; i++){
                obj_LinkPaintPlanes[i].renderer.material.mainTexture = clone_PaintTexture;
            }
        }

        if(clearTex != null){
            clone_ClearTexture = (Texture2D)Instantiate(clearTex, new Vector3(0,0,0), Quaternion.identity);
            // Requires obj_ClearPlane to be assigned whenever clearTex is set.
            obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
            for(var i=0; i<obj_ClearPlanes.Length; i++){
                obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
            }
        }
    }
    
    public virtual void Update(){
        if(!bStart) return;
        var i= 0 ;
        // Tutorial path has no press or release phases, so a line is painted every frame from
        // preDrag to the finger's point while the ray hits a paintable mesh.
        if(TutorialMode){            
            // Test mode: follow the finger object
            mouse = camera.WorldToScreenPoint(DrawFinger.position);

            if(!Physics.Raycast(camera.ScreenPointToRay(mouse), out hit)) return;

            // A time scale of zero means the game is paused, so the frame paints nothing.
            if(Time.timeScale == 0) return;

            tempRenderer = hit.collider.renderer;
            tempMeshCollider = hit.collider as MeshCollider;

            // textureCoord only carries a usable UV for a MeshCollider hit, and painting needs a
            // material texture to write into.
            if(tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null) return;

            tex = (Texture2D)tempRenderer.material.mainTexture;
            // UV in the 0..1 range is scaled to pixels; for example, (0.25, 0.5) on a 512 by 256
            // texture becomes (128, 128) after rounding.
            pixelUV = hit.textureCoord;
            pixelUV.x *= tex.width;
            pixelUV.y *= tex.height;
            
            dragEnd.x = Mathf.Round(pixelUV.x);
            dragEnd.y = Mathf.Round(pixelUV.y);

            Brush(dragEnd, preDrag, tex);
            
            preDrag = dragEnd;

        } else {
            i = 0;
            // Only iPhone and Android builds read touches; every other platform, including the
            // editor, takes the mouse branch below.
            if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
                // Mobile device
                if (Input.touchCount > 0){
                    mouse  = Input.touches[0].position;

                    // RaycastAll, up to 100 units, gathers every surface under the finger so
                    // overlapping paint layers are all painted by one stroke.
                    var hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100f);

                    // Leaving all colliders ends the stroke, so sliding back onto the picture does
                    // not draw a line from where the finger left.
                    if(hits.Length == 0) { 
                        if(dragStart != Vector2.zero){
                            if(RefleshMode) SetClearTexture();
                            if(sound_Touch != null) sound_Touch.Stop();
                        }
                        dragStart = Vector2.zero; 
                        dragEnd = Vector2.zero;
                        preDrag = dragEnd;
                    } else {
                        if(Time.timeScale == 0) return;
                        
                        var hitInfo = new RaycastHit();

                        i = 0;
                        Array.Clear(textures, 0, textures.Length);
                        while(i < hits.Length){
                            hitInfo = hits[i];

                            // A hit tagged CollisionBox blocks painting for the whole frame, even
                            // when paintable surfaces are also hit.
                            if(hitInfo.transform.gameObject.tag == "CollisionBox"){
                                return;
                            }

                            tempRenderer = hitInfo.collider.renderer;
                            tempMeshCollider = hitInfo.collider as MeshCollider;

                            // The scan stops at the first hit that cannot be painted, so only the
                            // run of paintable hits before it is used.
                            if(tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null) {
                                break;
                            }

                            if(i < textures.Length){
                                textures[i] = (Texture2D)tempRenderer.material.mainTexture;

                                // Brush and BrushStart only paint 32-bit textures with alpha, so
                                // any other format ends the scan.
                                if(textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32){
                                    break;
                                } else {
                                    // Only the first hit sets pixelUV, and that point is used for
                                    // every texture in the array, so stacked textures are painted
                                    // at the same pixel coordinates whatever their own size.
                                    if(i == 0){
                                        textures[0] = (Texture2D)tempRenderer.material.mainTexture;

                                        pixelUV = hitInfo.textureCoord;
                                        pixelUV.x *= textures[0].width;
                                        pixelUV.y *= textures[0].height;             
                                    }
                                }
                            } 
                            
                            i++;
                        }

                        // On press, the stroke starts from the rounded pixel point and the next
                        // colour is chosen, so each new stroke cycles colour.
                        if(Input.touches[0].phase == TouchPhase.Began){
                            dragStart.x = Mathf.Round(pixelUV.x);
                            dragStart.y = Mathf.Round(pixelUV.y);
                            SelectIndexColor();    // Change touch color
                            if(sound_Touch != null) sound_Touch.Stop();

                            // for only start
                            if(bDrawTouchStart){
                                i = 0;
                                var arr = textures;
                                var len = arr.Length;

                                while(i<len){
                                    if(arr[i] != null){
                                        BrushStart(dragStart, arr[i]);
                                    }
                                    i++;
                                }
                            }
                        }
                        
                        if(Input.touches[0].phase == TouchPhase.Moved){
                            // A move with no stroke started, for example after leaving all
                            // colliders, paints nothing.
                            if(dragStart == Vector2.zero) return;

                            dragEnd.x = Mathf.Round(pixelUV.x);
                            dragEnd.y = Mathf.Round(pixelUV.y);

                            // Draw textures, move
                            i = 0;
                            var arr = textures;
                            var len = arr.Length;
                            while(i<len){
                                if(arr[i] != null){
                                    Brush(dragEnd, preDrag, arr[i]);
                                }
                                i++;
                            }

                            // Sound play
                            if(sound_Touch != null){
                                // The sound starts only once the stroke has moved off its start
                                // point and the previous play has finished.
                                if(!sound_Touch.isPlaying && dragStart != dragEnd){ // Not playing and move
                                    sound_Touch.Play();

                                    if(effect_Touch != null) {
                                        Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
                                    }
                                }
                            }
                        }
                        
                        // Release and cancel both end the stroke; with RefleshMode on, the clear
                        // planes get a new copy of clearTex.
                        if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled){    // Retouch event
                            dragStart = Vector2.zero;
                            dragEnd = Vector2.zero;

                            if(RefleshMode) SetClearTexture();

                            // Stop sound
                            if(sound_Touch != null) sound_Touch.Stop();
                        }
                        // Keeping this frame's end point lets the next move draw a continuous
                        // segment; after release it is zero, so the next stroke begins with a dot.
                        preDrag = dragEnd;
                    }
                }
            } else {
                // PC device
                mouse = Input.mousePosition;

                var hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100f);    // Raycast hit, many hits

                if(hits.Length == 0) { 
                    if(dragStart != Vector2.zero){
                        if(RefleshMode) SetClearTexture();
                        if(sound_Touch != null) sound_Touch.Stop();
                    }
                    dragStart = Vector2.zero; 
                    dragEnd = Vector2.zero;
                    preDrag = dragEnd;
                } else {
                    
                    if(Time.timeScale == 0) return;
                
                    var hitInfo = new RaycastHit();

                    i = 0;
                    Array.Clear(textures, 0, textures.Length);
                    while(i < hits.Length){
                        hitInfo = hits[i];

                        if(hitInfo.transform.gameObject.tag == "CollisionBox"){
                            return;
                        }

                        tempRenderer = hitInfo.collider.renderer;
                        tempMeshCollider = hitInfo.collider as MeshCollider;

                        if(tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null) {
                            break;
                        }

                        if(i < textures.Length){
                            textures[i] = (Texture2D)tempRenderer.material.mainTexture;

                            if(textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32){
                                break;
                            } else {
                                if(i == 0){
                                    textures[0] = (Texture2D)tempRenderer.material.mainTexture;

                                    pixelUV = hitInfo.textureCoord;
                                    pixelUV.x *= textures[0].width;
                                    pixelUV.y *= textures[0].height;             
                                }
                            }
                        } 
                        
                        i++;
                    }

                    // The t key fills the painting clone, and tex if set, with resetColor.
                    if(Input.GetKeyDown("t")){      // Clear screen, Debug
                        SetClearPicture();
                    }

                    // The press frame only starts a stroke; the else-if keeps that frame from also
                    // drawing a segment, since GetKey is true on it too.
                    if(Input.GetKeyDown("mouse 0")){

                        dragStart.x = Mathf.Round(pixelUV.x);
                        dragStart.y = Mathf.Round(pixelUV.y);
                        SelectIndexColor();    // Change mouse color
                        if(sound_Touch != null) sound_Touch.Stop();

                        // for only start
                        if(bDrawTouchStart){
                            i = 0;
                            var arr = textures;
                            var len = arr.Length;

                            while(i<len){
                                if(arr[i] != null){
                                    BrushStart(dragStart, arr[i]);
                                }
                                i++;
                            }
                        }
                    } else if(Input.GetKey("mouse 0")){
                        
                        // Holding the button after entering from off the picture has no stroke to
                        // continue, so it only silences the sound.
                        if(dragStart == Vector2.zero) {
                            if(sound_Touch != null) sound_Touch.Stop();
                            return;
                        }

                        dragEnd.x = Mathf.Round(pixelUV.x);
                        dragEnd.y = Mathf.Round(pixelUV.y);

                        // Draw textures, move
                        i = 0;
                        var arr = textures;
                        var len = arr.Length;
                        while(i<len){
                            if(arr[i] != null){
                                Brush(dragEnd, preDrag, arr[i]);
                            }
                            i++;
                        }

                        // Sound play
                        if(sound_Touch != null){
                            if(!sound_Touch.isPlaying && dragStart != dragEnd){ // Not playing and move
                                sound_Touch.Play();

                                if(effect_Touch != null) {
                                    Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
                                }
                            }
                        }
                    }

                    // Release is handled only when a stroke was started; a stroke that left the
                    // picture was already ended where the pointer left it.
                    if(Input.GetKeyUp("mouse 0") && dragStart != Vector2.zero){     // Retouch event
                        dragStart = Vector2.zero;
                        dragEnd = Vector2.zero;

                        if(RefleshMode) SetClearTexture();

                        // Stop sound
                        if(sound_Touch != null) sound_Touch.Stop();
                    }

                    preDrag = dragEnd;
                }
            }
        }
    }
    
    
    public virtual void SelectIndexColor(){
        // Cycles through drawColors and wraps to the first; with three colours the index runs 0,
        // 1, 2, 0. Because this runs before a stroke's first paint, the first stroke uses index 1
        // when there are at least two colours.
        if(indexColor >= (drawColors.Length - 1)){
            indexColor = 0;
        } else {
            indexColor++;
        }
    }
    /// <summary>
    /// Leaving preDrag at zero makes the next Brush call paint a dot rather than a line from an old
    /// point.
    /// </summary>
    public virtual void DragReset(){
        dragStart = Vector2.zero;
        dragEnd = Vector2.zero;
        preDrag = Vector2.zero;
    }
    /// <summary>
    /// Only refreshes the stored pointer position: Android reads the first touch, every other
    /// platform reads the mouse, and nothing is drawn.
    /// </summary>
    public virtual void DragStart(){
        if(Application.platform == RuntimePlatform.Android){ // Mobile device
            if (Input.touchCount > 0){
                mouse  = Input.touches[0].position;
            }
        } else {
            mouse = Input.mousePosition;
        }
    }

    #endregion
    #region DRAWING

    /// <summary>
    /// Draws from p2 to p1 on tex with the brush width, hardness and current colour; a zero p2
    /// means no previous point, so a single dot is painted at p1.
    /// </summary>
    public virtual void Brush(Vector2 p1, Vector2 p2, Texture2D tex){       // For draging line
        if(tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32) return;

        // NumSamples is a static setting on Drawing and SetClearPicture changes it to 32, so it is
        // set again before every stroke.
        Drawing.NumSamples = AntiAlias;     // Anti Aliasing quaility

        if(p2 == Vector2.zero) p2 = p1;
        Drawing.PaintLine (p1,p2, brush.width, drawColors[indexColor], brush.hardness, tex);      // Draw line
        // Without Apply the changed pixels are never uploaded and the screen would not show the
        // stroke.
        tex.Apply ();   //if you're no longer painting, you need to apply the texture
    }
    /// <summary>
    /// Stamps one dot at p1 on the press frame, with the same format check and upload as Brush.
    /// </summary>
    public virtual void BrushStart(Vector2 p1, Texture2D tex){  // For first touch position
        if(tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32) return;

        Drawing.NumSamples = AntiAlias;     // Anti Aliasing quaility

        Drawing.Paint(p1, brush.width, drawColors[indexColor], brush.hardness, tex);

        tex.Apply ();   //if you're no longer painting, you need to apply the texture
    }
    /// <summary>
    /// Paints white with the eraser width and hardness onto the painting clone.
    /// </summary>
    public virtual void Eraser(Vector2 p1, Vector2 p2){
        Drawing.NumSamples = AntiAlias;     // Anti Aliasing quaility

        if(p2 == Vector2.zero) p2 = p1;
        Drawing.PaintLine (p1,p2, eraser.width, Color.white, eraser.hardness, clone_PaintTexture);      // Draw line
        clone_PaintTexture.Apply ();   //if you're no longer painting, you need to apply the texture
    }    
    /// <summary>
    /// Restores the clear planes by giving them a new copy of clearTex; with clearTex null it only
    /// logs.
    /// </summary>
    public virtual void SetClearTexture(){   // Predict painting
        Debug.Log("SetClearTexture");
        
        if(clearTex != null){
            if(clone_ClearTexture != null) Destroy(clone_ClearTexture);
            clone_ClearTexture = (Texture2D)Instantiate(clearTex, new Vector3(0,0,0), Quaternion.identity);
            if(obj_ClearPlane != null) obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
            for(var i=0; i<obj_ClearPlanes.Length; i++){
                obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
            }
        }
    }
    /// <summary>
    /// Fills the painting clone and, if set, tex with resetColor at 32 samples; tex is assigned only
    /// in the tutorial branch of Update.
    /// </summary>
    public virtual void SetClearPicture(){   // Background picture clear
        Drawing.NumSamples = Samples.Samples32;     // Anti Aliasing quaility
        Drawing.PaintAllTexture(resetColor, eraser.hardness, clone_PaintTexture);
        clone_PaintTexture.Apply ();   //if you're no longer painting, you need to apply the texture

        if(tex != null){
            Drawing.PaintAllTexture(resetColor, eraser.hardness, tex);
            tex.Apply ();   //if you're no longer painting, you need to apply the texture 
        }
    }

    #endregion

    public virtual void Main(){}
}
