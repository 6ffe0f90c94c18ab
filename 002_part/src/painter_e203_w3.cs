/*
 * Lets the player paint on obj_PaintPlane while bStart is set. On press, Update raycasts from this
 * object's camera and records the pixel under the pointer in dragStart. While held, it converts
 * the hit's texture coordinate to pixels in pixelUV, and DrawBrush paints a segment from the
 * previous frame's point (preDrag) to the current one (dragEnd) on each texture gathered in
 * textures. Release clears the drag points through DragReset. ResetData gives the paint plane and
 * its linked planes one shared copy of baseTex, so strokes show on all of them.
 */
using UnityEngine;

public class painter_e203_w3 : MonoBehaviour
{
    public GameObject GameController;

    public Texture2D baseTex;

    public Texture2D clearTex;

    /// <summary>
    /// Painted by Eraser and shown on every linked paint plane. Each ResetData call replaces it
    /// with a fresh copy.
    /// </summary>
    private Texture2D clone_PaintTexture; // 복사된 드로잉텍스처
    private Texture2D clone_ClearTexture; // 복사된 클리어텍스처

    public GameObject obj_PaintPlane;
    public GameObject obj_LinkPaintPlane;
    public GameObject[] obj_LinkPaintPlanes;
    public GameObject obj_ClearPlane;        // 단티드 플레인 오브젝트
    public GameObject[] obj_ClearPlanes;     // 링크 플레인 (통합 클리어)

    public AudioSource sound_Touch;
    public Transform effect_Touch;

    private Vector2 dragStart; // 그림그리기 시작
    private Vector2 dragEnd; // 그림그리기 끝

    /// <summary>
    /// Copied into Drawing.NumSamples before each paint call, except SetClearPicture, which uses
    /// its own value.
    /// </summary>
    public Samples AntiAlias = Samples.Samples4; // 안티앨리어스

    public ToolPaint_e203_w3 tool = ToolPaint_e203_w3.Brush;

    public Color[] drawColors;
    public Color resetColor = Color.white;

    public LineTool_e203_w2 lineTool;
    public BrushTool_e203_w2 brush;
    public EraserTool_e203_w2 eraser;

    public bool RefleshMode = true; // 모드 구분. 클릭 마스킹 or Refresh : 투명제거 방식.

    public bool TutorialMode;
    public Transform DrawFinger;

    private Vector2 preDrag;
    private Vector2 mouse;
    public Renderer tempRenderer;
    public MeshCollider tempMeshCollider;

    public Texture2D tex;
    /// <summary>
    /// textures[i] is filled from hits[i], so only hit positions below textures.Length are stored,
    /// and a null entry makes DrawBrush stop.
    /// </summary>
    public Texture2D[] textures;
    private Vector2 pixelUV;

    private Texture2D tempTex;

    private int indexColor = 0;
    private int i;
    private RaycastHit[] hits;
    private RaycastHit hit;

    /// <summary>
    /// Tracks whether ActiveCollider(true) has been sent for the current stroke, so Brush sends it
    /// once rather than every segment.
    /// </summary>
    private bool bDrawStart = false;

    public bool bStart = false;

    public void Start ()
    {
        // Brush sends ResetWaitTime to this object on every segment.
        GameController = GameObject.Find("GameController");

        ResetData();

        bDrawStart = false;
        // Advances from 0 before any drawing, so the first colour used is index 1 when drawColors
        // has two or more entries.
        SelectIndexColor();
    }

    public void ResetData()
    {
        // Instantiating a Texture2D produces a separate texture, so strokes change the copy and
        // not the baseTex asset.
        clone_PaintTexture = (Texture2D)Instantiate(baseTex, new Vector3(0,0,0), Quaternion.identity);
        if( obj_PaintPlane != null )
            obj_PaintPlane.renderer.material.mainTexture = clone_PaintTexture;
        if( obj_LinkPaintPlane != null )
            obj_LinkPaintPlane.renderer.material.mainTexture = clone_PaintTexture;
        int Count = 0;
        if( obj_LinkPaintPlanes.Length != 0 )
        {
            for( Count = 0 ; Count < obj_LinkPaintPlanes.Length ; ++Count )
                obj_LinkPaintPlanes[Count].renderer.material.mainTexture = clone_PaintTexture;
        }

        // Clear Texture 지정하기 
        if( clearTex != null )
        {
            // obj_ClearPlane is not null-checked here, unlike the paint planes above and
            // SetClearTexture below.
            clone_ClearTexture = (Texture2D)Instantiate(clearTex, new Vector3(0,0,0), Quaternion.identity);
            obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
        
            for( Count = 0 ; Count < obj_ClearPlanes.Length ; ++Count )
                obj_ClearPlanes[Count].renderer.material.mainTexture = clone_ClearTexture;
        }
    }

    public void Update () 
    {
        if( !bStart )
            return;

        if (Input.GetMouseButtonDown (0))
        {
            mouse = Input.mousePosition;
            // Casts up to 100 units and collects every hit, not just the nearest.
            hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100);
            if( hits.Length == 0 )
            {
                DragReset();
                return;
            }
            if( Time.timeScale == 0 ) return;

            for( i = 0 ; i < hits.Length ; ++i )
            {
                hit = hits[i];

                // Any CollisionBox among the hits aborts this frame's input, so such colliders
                // block painting behind them.
                if( hit.transform.gameObject.tag == "CollisionBox" )
                    return;

                if( hit.transform.gameObject == obj_PaintPlane )
                {
                    tempRenderer = hit.collider.GetComponent<Renderer>();
                    tempMeshCollider = hit.collider as MeshCollider;
                
                    // A MeshCollider is required because only mesh colliders report a usable
                    // textureCoord.
                    if( tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null )
                    {
                        break;
                    }

                    // Coordinates are taken only when the paint plane is hits[0]; a paint plane at
                    // a later position just stores its texture.
                    if( i < textures.Length )
                    {
                        textures[i] = tempRenderer.material.mainTexture as Texture2D;
                    
                        // Only these two formats are painted, matching the check in Brush.
                        if( textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32 )
                        {
                            break;
                        }
                    
                        if( i == 0 )
                        {
                            textures[0] = tempRenderer.material.mainTexture as Texture2D;
                            pixelUV = hit.textureCoord;
                            // UV becomes pixels; for example, UV (0.25, 0.5) on a 512x256 texture
                            // gives (128, 128).
                            pixelUV.x *= textures[0].width;
                            pixelUV.y *= textures[0].height;
                            // Rounded press point that DrawBrush compares against before playing
                            // the stroke sound.
                            dragStart.x = Mathf.Round( pixelUV.x );
                            dragStart.y = Mathf.Round( pixelUV.y );
                            
                            if( sound_Touch != null )
                                sound_Touch.Stop();
                        }
                    }
                }
            }
        }

        if( Input.GetMouseButton (0))
        {
            mouse = Input.mousePosition;
            hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100);
            if( hits.Length == 0 )
            { // 충돌되지 않을 때 리셋~
                // Clears the drag points without calling IsActiveDraw(false), unlike DragReset.
                dragStart = Vector2.zero;
                dragEnd = Vector2.zero;
                preDrag = dragEnd;
                return;
            }
            if( Time.timeScale == 0 ) return;

            for( i = 0 ; i < hits.Length ; ++i )
            {
                hit = hits[i];

                if( hit.transform.gameObject.tag == "CollisionBox" )
                    return;

                if( hit.transform.gameObject == obj_PaintPlane )
                {
                    // This reads the paint plane's own collider rather than hit.collider; the two
                    // are the same because the hit was just matched to obj_PaintPlane.
                    tempRenderer = obj_PaintPlane.collider.GetComponent<Renderer>();
                    tempMeshCollider = obj_PaintPlane.collider as MeshCollider;
                
                    if( tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null )
                        break;

                    if( i < textures.Length )
                    {
                        textures[i] = tempRenderer.material.mainTexture as Texture2D;
                    
                        if( textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32 )
                            break;
                    
                        if( i == 0 )
                        {
                            textures[0] = tempRenderer.material.mainTexture as Texture2D;
                            pixelUV = hit.textureCoord;
                            pixelUV.x *= textures[0].width;
                            pixelUV.y *= textures[0].height;
                            
                            // A false result returns before the preDrag update at the end of
                            // Update, so the previous point is kept.
                            if( !DrawBrush(hit.point) )
                                return;
                        }
                    }
                }
            }
        }

        if( Input.GetMouseButtonUp (0))
            EndBrush();

        // The next segment starts where this frame ended; frames at (100,50) then (110,52) paint
        // the line from (110,52) to (100,50).
        preDrag = dragEnd;
    }

    public bool DrawBrush (Vector3 hitPoint)
    {
        // 라인출력 방법..(두점 찍기)
        dragEnd.x = Mathf.Round( pixelUV.x );
        dragEnd.y = Mathf.Round( pixelUV.y );
        
        // (0,0) doubles as the reset marker, so a point rounding to the texture's corner is not
        // painted.
        if( dragEnd == Vector2.zero )
        {
            Debug.Log("dragEnd is Zero...");
            return false;
        }

        // A null entry stops the loop and returns false, after any earlier textures have already
        // been painted.
        foreach( Texture2D t in textures )
        {
            if( t != null )
                Brush (dragEnd, preDrag, t);
            else
                return false;
        }

        // The sound starts only when it is idle and the pointer has moved from the press point,
        // and the touch effect spawns with it.
        if( sound_Touch != null && !sound_Touch.isPlaying && dragStart != dragEnd )
        {
            sound_Touch.Play();
            if( effect_Touch != null )
                Instantiate(effect_Touch, hitPoint, effect_Touch.rotation);
        }

        return true;
    }

    public void EndBrush ()
    {
        // Skips work when the drag points were already cleared, as after pointer-up with no
        // painting.
        if( dragStart == Vector2.zero && dragEnd == Vector2.zero && preDrag == Vector2.zero )
            return;

        Debug.Log("End Brush...");
        
        DragReset();

        if( sound_Touch != null )
            sound_Touch.Stop();
    }

    /// <summary>
    /// Repeats the press-time hit test, stopping at the first paint-plane hit. It returns true only
    /// when that hit is hits[0] and pixelUV was set from it.
    /// </summary>
    public bool CheckInput()
    {
        bool bCheck = false;

        mouse = Input.mousePosition;
        hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100);
        if( hits.Length == 0 )
        { // 충돌되지 않을 때 리셋~
            DragReset();
        }
        else
        {
            if( Time.timeScale == 0 ) return false;

            for( i = 0 ; i < hits.Length ; ++i )
            {
                hit = hits[i];

                if( hit.transform.gameObject.tag == "CollisionBox" )
                    return false;

                if( hit.transform.gameObject == obj_PaintPlane )
                {
                    Debug.Log("GetMouseButtonDown :: HIT2 gameObject = "+hit.transform.gameObject);
                    tempRenderer = hit.collider.GetComponent<Renderer>();
                    tempMeshCollider = hit.collider as MeshCollider;
                
                    if( tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null )
                    {
                        Debug.Log("CheckInput :: Null...1");
                        break;
                    }

                    if( i < textures.Length )
                    {
                        textures[i] = tempRenderer.material.mainTexture as Texture2D;
                    
                        if( textures[i].format != TextureFormat.ARGB32 && textures[i].format != TextureFormat.RGBA32 )
                        {
                            Debug.Log("CheckInput :: textures different Format~");
                            break;
                        }
                    
                        if( i == 0 )
                        {
                            textures[0] = tempRenderer.material.mainTexture as Texture2D;
                            pixelUV = hit.textureCoord;
                            pixelUV.x *= textures[0].width;
                            pixelUV.y *= textures[0].height;
        
                            bCheck = true;
                            
                            if( sound_Touch != null )
                                sound_Touch.Stop();
                        }
                    }
                    break;
                }
            }
            return bCheck;
        }

        return false;
    }

    public void SelectIndexColor()
    {
        // Cycles through the palette; with three colours, 0→1→2→0.
        if( indexColor >= drawColors.Length-1 )
            indexColor = 0;
        else
            indexColor++;
    }

    public void DragReset()
    {
        dragStart = Vector2.zero;
        dragEnd = Vector2.zero;
        preDrag = Vector2.zero;
        IsActiveDraw(false);
    }

    /// <summary>
    /// The parent of the paint plane receives ActiveCollider. Brush sends true at a stroke's first
    /// segment, and DragReset sends false.
    /// </summary>
    public void IsActiveDraw( bool bDraw )
    {
        bDrawStart = bDraw;

        obj_PaintPlane.transform.parent.SendMessage("ActiveCollider", bDrawStart, SendMessageOptions.DontRequireReceiver);
    }

    public void DragStart()
    {
        // Only refreshes the mouse field, taking the first touch on Android when one exists.
        if(Application.platform == RuntimePlatform.Android) 
        {
            if (Input.touchCount > 0) 
                mouse = Input.touches[0].position;
        }
        else
            mouse = Input.mousePosition;
    }

    // brush over a single Texture2D
    public void Brush (Vector2 p1, Vector2 p2, Texture2D tex)
    {
        // make sure the texture is readable/writable
        if( tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32 )
            return;

        // p2 at zero means no previous point (preDrag reset), so the segment below collapses to a
        // dot at p1.
        Drawing.NumSamples = AntiAlias;

        // singular point
        if( p2 == Vector2.zero )
            p2 = p1;

        // Each painted segment tells the controller to restart its idle wait.
        GameController.SendMessage("ResetWaitTime", SendMessageOptions.DontRequireReceiver);

        if( !bDrawStart )
            IsActiveDraw(true);

        Drawing.PaintLine (p1, p2, brush.width, drawColors[indexColor], brush.hardness, tex);
        // Apply uploads the changed pixels; without it the stroke would not appear on screen.
        tex.Apply();
    }

    public void BrushStart (Vector2 p1, Texture2D tex)
    {
        if( tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32 )
            return;

        Drawing.NumSamples = AntiAlias;
        Drawing.Paint (p1, brush.width, drawColors[indexColor], brush.hardness, tex);
        tex.Apply();
    } 

    // Erase over a single Texture
    public void Eraser (Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;

        // singular point
        if( p2 == Vector2.zero )
            p2 = p1;

        // Erasing paints white on the shared paint copy only, whatever textures holds.
        Drawing.PaintLine (p1, p2, eraser.width, Color.white, eraser.hardness, clone_PaintTexture);
        clone_PaintTexture.Apply();
    }

    public void SetClearTexture()
    {
        Debug.Log("SetClearTexture");

        if( clearTex != null )
        {
            // Replaces any earlier clear copy with a fresh one from clearTex, leaving the earlier
            // copy unreferenced here.
            clone_ClearTexture = (Texture2D)Instantiate(clearTex, new Vector3(0,0,0), Quaternion.identity);
            if( obj_ClearPlane != null )
                obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
            
            for( int Count = 0 ; Count < obj_ClearPlanes.Length ; ++Count )
                obj_ClearPlanes[Count].renderer.material.mainTexture = clone_ClearTexture;
        }
    }

    public void SetClearPicture()
    { // 텍스처에 직접그리는 방식(마스킹아님)
        // Fills baseTex itself rather than a copy, so later ResetData calls clone the filled
        // texture.
        Drawing.NumSamples = Samples.Samples32;
        Drawing.PaintAllTexture (resetColor, eraser.hardness, baseTex);
        baseTex.Apply();
        
        if( tex != null )
        {
            Drawing.PaintAllTexture (resetColor, eraser.hardness, tex);
            tex.Apply();
        }
    }

    private void StartDrawing()
    {
        Debug.Log("StartDrawing");
        // Update does nothing until this is set, and EndDrawing clears it again.
        bStart = true;
    }

    public void EndDrawing()
    {
        Debug.Log("EndDrawing");
        bStart = false;
    }
}
