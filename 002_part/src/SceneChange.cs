/// <summary>
/// Runs the visual transition when the game moves from one level to another. SetSceneName or
/// SetActivateObject record the target level or object and set bMapOutMode. Main polls that flag
/// every frame and runs one effect coroutine chosen by index_ChangeType: a fading block plane, a
/// screenshot that slides away, random stars, letter stars or balloons. Each effect loads the level
/// at its covered midpoint and then uncovers the screen. Map levels (names containing "_map") use a
/// separate open and close path. Start must run before the star and balloon effects, because they
/// spread their sprites over the "Respawn" points it collects.
/// </summary>
[System.Serializable]
public class SceneChange : UnityEngine.MonoBehaviour
{
  public Mgr_Episode mgr_Episode;
  public UnityEngine.Camera uiCamera;
  public UnityEngine.GameObject obj_BlockPlane;
  public UnityEngine.GameObject obj_ScreenShotPlane;
  public UnityEngine.GameObject obj_MapBG;
  public UnityEngine.GameObject obj_MapOpenAnim;
  public UnityEngine.GameObject obj_MapCloseAnim;
  public UnityEngine.Texture2D tex_ScreenShot;
  public UnityEngine.GameObject obj_RenderCamera;
  public UnityEngine.RenderTexture myRenderTexture;
  public string sceneName = string.Empty;
  public UnityEngine.GameObject obj_Activate;
  /// <summary>
  /// Effect selector: 0 block fade, 1 screenshot slide, 2 stars, 3 letter stars, 4 balloons,
  /// anything else block fade; Main resets it to 0 after each effect, so SetChangeSceneMode has to
  /// be called again before every non-default transition.
  /// </summary>
  private int index_ChangeType;
  /// <summary>
  /// Together with bMapOutMode, this picks Main's path: with both true, Main runs the map close
  /// sequence; with only bMapOutMode true, it runs the chosen effect.
  /// </summary>
  private bool bMapMode;
  /// <summary>
  /// Pending-transition flag polled by Main; while it is true, SetSceneName ignores new requests,
  /// and Main clears it only after the running effect finishes.
  /// </summary>
  private bool bMapOutMode;
  private UnityEngine.AsyncOperation async;
  private UnityEngine.Transform myTransform;
  /// <summary>
  /// Pool of StarPositions indices not yet used in the current effect; each spawned sprite removes
  /// its index, so no spawn point is used twice in one run.
  /// </summary>
  private UnityScript.Lang.Array checkGameItems;
  public UnityEngine.GameObject[] obj_EnglishStars;
  public UnityEngine.GameObject[] obj_Stars;
  public UnityEngine.GameObject[] obj_Balloons;
  /// <summary>
  /// Point that the stars gather around after the new level has loaded; see RePositionStars.
  /// </summary>
  public UnityEngine.Vector3 CenterPos;
  public UnityEngine.AudioSource sound_StarIdle;
  public UnityEngine.AudioClip sound_MapOpen;
  public UnityEngine.AudioClip sound_MapClose;
  public UnityEngine.AudioClip sound_RenderTextureMode;
  /// <summary>
  /// Spawn points collected once in Start by the "Respawn" tag, so points created later are not
  /// seen.
  /// </summary>
  private UnityEngine.GameObject[] StarPositions;
  private bool[] CheckStarPositions;
  public virtual void Start()
  {
    this.uiCamera.gameObject.SetActive(false);
    this.myTransform = this.gameObject.transform;
    // The star and balloon loops run once per element of this array, so its length sets how many
    // sprites one effect spawns.
    this.StarPositions = UnityEngine.GameObject.FindGameObjectsWithTag("Respawn");
    // Allocated with the same length as StarPositions; nothing in this class reads it.
    this.CheckStarPositions = new bool[this.StarPositions.Length];
  }
  public virtual System.Collections.IEnumerator StartMapIn()
  {
    UnityEngine.Debug.Log("StartMapIn");
    this.uiCamera.gameObject.SetActive(false);
    this.obj_BlockPlane.SetActive(false);
    this.obj_MapBG.SetActive(true);
    this.obj_MapOpenAnim.SetActive(true);
    this.obj_MapCloseAnim.SetActive(false);
    // The block plane is inactive here, so this 0.8 alpha only matters the next time the plane is
    // shown.
    UnityEngine.Color blockColor = this.obj_BlockPlane.renderer.material.color;
    blockColor.a = 0.8f;
    this.obj_BlockPlane.renderer.material.color = blockColor;
    this.obj_MapBG.SetActive(true);
    UnityEngine.Color mapColor = this.obj_MapBG.renderer.material.color;
    mapColor.a = 1f;
    this.obj_MapBG.renderer.material.color = mapColor;
    UnityEngine.AudioSource.PlayClipAtPoint(this.sound_MapOpen, UnityEngine.Vector3.zero);
    this.obj_MapOpenAnim.SendMessage("StartAnim", UnityEngine.SendMessageOptions.DontRequireReceiver);
    // Map open: the map background is made fully opaque, the open animation and sound start, and
    // ProcessMapIn then loads the map level.
    yield return this.StartCoroutine("ProcessMapIn");
  }
  public virtual System.Collections.IEnumerator ProcessMapIn()
  {
    // Gives the open animation 0.7 s before the synchronous load replaces the scene.
    yield return new UnityEngine.WaitForSeconds(0.7f);
    this.sceneName = World.loadedLevelName;
    // Builds the map name from the level that is loaded now, overwriting sceneName. For example
    // "episode1_03" has its last "_" at index 8, giving "episode1_" + "map" = "episode1_map".
    int index = this.sceneName.LastIndexOf("_");
    // With no underscore, or one only at index 0, the method does nothing and no load happens.
    if (index > 0)
    {
      this.sceneName = this.sceneName.Substring(0, index + 1) + "map";
      World.loadedLevelName = this.sceneName;
      // The chosen level name is stored both in World and in PlayerPrefs; every load path in this
      // class does the same.
      UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
      UnityEngine.Application.LoadLevel(this.sceneName);
    }
  }
  public virtual void OnGUI()
  {
  }
  public virtual void StartMapOut()
  {
    // Setting both flags hands control to Main, which runs ProcessMapOut on its next poll.
    this.bMapMode = true;
    this.bMapOutMode = true;
    this.obj_MapBG.SetActive(true);
  }
  public virtual System.Collections.IEnumerator ProcessMapOut()
  {
    this.uiCamera.gameObject.SetActive(true);
    // The block plane is shown fully transparent so that it can cover the screen while the new
    // level streams in.
    this.obj_BlockPlane.SetActive(true);
    UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
    color.a = 0;
    this.obj_BlockPlane.renderer.material.color = color;
    World.loadedLevelName = this.sceneName;
    UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
    // The async load is started but never awaited, so the fade and close animation below run while
    // the level loads.
    this.async = UnityEngine.Application.LoadLevelAsync(this.sceneName);
    yield return this.StartCoroutine("ProcessMapImageFadeOut");
    UnityEngine.AudioSource.PlayClipAtPoint(this.sound_MapClose, UnityEngine.Vector3.zero);
    this.obj_MapOpenAnim.SetActive(false);
    this.obj_MapCloseAnim.SetActive(true);
    this.obj_MapCloseAnim.SendMessage("StartAnim", UnityEngine.SendMessageOptions.DontRequireReceiver);
    this.obj_BlockPlane.SetActive(false);
    this.obj_MapBG.SetActive(false);
    this.uiCamera.gameObject.SetActive(false);
    yield return null;
  }
  /// <summary>
  /// Lowers the map background alpha by 0.1 every 0.02 s by starting a new copy of itself for each
  /// step. From alpha 1 this is about ten nested calls. The else branch sets alpha to exactly 0
  /// once the value reaches or passes zero.
  /// </summary>
  public virtual System.Collections.IEnumerator ProcessMapImageFadeOut()
  {
    yield return new UnityEngine.WaitForSeconds(0.02f);
    if (this.obj_MapBG.renderer.material.color.a > 0.0)
    {
      float alpha = this.obj_MapBG.renderer.material.color.a - 0.1f;
      UnityEngine.Color color = this.obj_MapBG.renderer.material.color;
      color.a = alpha;
      this.obj_MapBG.renderer.material.color = color;
      yield return this.StartCoroutine("ProcessMapImageFadeOut");
    }
    else
    {
      UnityEngine.Color color = this.obj_MapBG.renderer.material.color;
      color.a = 0;
      this.obj_MapBG.renderer.material.color = color;
    }
    yield return null;
  }
  public virtual void SetChangeSceneMode(int type)
  {
    // Only stores the value; it takes effect at the next StartChangeScene.
    this.index_ChangeType = type;
  }
  public virtual void SetActivateObject(UnityEngine.GameObject activateObj)
  {
    this.obj_Activate = activateObj;
    // Starts the transition with whatever sceneName already holds; obj_Activate is enabled partway
    // through the effect, after the screen is covered.
    this.StartChangeScene();
  }
  public virtual void SetSceneName(string scenename)
  {
    if (this.bMapOutMode)
      return;
    UnityEngine.Debug.Log(" Current sceneName = " + this.sceneName);
    UnityEngine.Debug.Log(" Next scenename = " + scenename);
    // Only level names containing "episode1" or "episodeS1", either current or next, take the
    // map-aware path. Contains also matches longer names such as "episode10".
    if ((scenename.Contains("episode1") || this.sceneName.Contains("episode1")) || (scenename.Contains("episodeS1") || this.sceneName.Contains("episodeS1")))
    {
      // Leaving a map level: runs the map close sequence instead of a normal effect.
      if (this.sceneName.Contains("_map"))
      {
        this.sceneName = scenename;
        this.StartMapOut();
      }
      else if (scenename.Contains("_map"))
      {
        if (this.mgr_Episode != null)
        {
          // Records the chapter being left, but only when a current name is known.
          if (this.sceneName != string.Empty)
            UnityEngine.PlayerPrefs.SetString("SuccessChapterName", this.sceneName);
          this.mgr_Episode.SetSuccessChapter();
        }
        this.sceneName = scenename;
        // Entering a map: runs the map open sequence directly rather than through Main.
        this.StartCoroutine_Auto(this.StartMapIn());
      }
      else
      {
        this.sceneName = scenename;
        this.StartChangeScene();
      }
    }
    else
    {
      this.sceneName = scenename;
      this.StartChangeScene();
    }
  }
  public virtual void StartChangeScene()
  {
    this.bMapMode = false;
    this.bMapOutMode = true;
    // Resets timeScale so that the WaitForSeconds delays in the effects advance even if the game
    // was paused.
    UnityEngine.Time.timeScale = 1f;
    // Stays true until Main finishes the effect and clears it.
    World.bDontQuit = true;
    // These calls only prepare the visuals; Main then runs the matching Process coroutine for the
    // same index. Types 2, 3 and 4 share the same setup.
    if (this.index_ChangeType == 0)
      this.StartBlockPlaneFadeInOut();
    else if (this.index_ChangeType == 1)
      this.StartScreenShotPlaneFadeInOut();
    else if (this.index_ChangeType == 2)
      this.StartStarEffect();
    else if (this.index_ChangeType == 3)
      this.StartStarEffect();
    else if (this.index_ChangeType == 4)
      this.StartStarEffect();
    else
      this.StartBlockPlaneFadeInOut();
  }
  public virtual void StartBlockPlaneFadeInOut()
  {
    this.uiCamera.gameObject.SetActive(true);
    // The plane starts fully transparent; ProcessMapBlockFadeIn then raises its alpha.
    this.obj_BlockPlane.SetActive(true);
    UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
    color.a = 0;
    this.obj_BlockPlane.renderer.material.color = color;
  }
  public virtual void StartScreenShotPlaneFadeInOut()
  {
    // Parenting to the main camera and zeroing the local transform makes the render camera see the
    // same view as the main camera.
    this.obj_RenderCamera.transform.parent = UnityEngine.Camera.main.transform;
    this.ResetPositionRenderCamera();
  }
  public virtual void StartStarEffect()
  {
    this.uiCamera.gameObject.SetActive(true);
    this.ResetDataStarEffect();
  }
  public virtual void ResetPositionRenderCamera()
  {
    // Position is zeroed one axis at a time, so the render camera sits exactly at its parent's
    // origin.
    UnityEngine.Vector3 localPosition = this.obj_RenderCamera.transform.localPosition;
    localPosition.x = 0;
    this.obj_RenderCamera.transform.localPosition = localPosition;
    UnityEngine.Vector3 localPositionY = this.obj_RenderCamera.transform.localPosition;
    localPositionY.y = 0;
    this.obj_RenderCamera.transform.localPosition = localPositionY;
    UnityEngine.Vector3 localPositionZ = this.obj_RenderCamera.transform.localPosition;
    localPositionZ.z = 0;
    this.obj_RenderCamera.transform.localPosition = localPositionZ;
    // The rotation's x, y and z components are cleared one at a time, leaving only w.
    UnityEngine.Quaternion localRotation = this.obj_RenderCamera.transform.localRotation;
    localRotation.x = 0;
    this.obj_RenderCamera.transform.localRotation = localRotation;
    UnityEngine.Quaternion localRotationY = this.obj_RenderCamera.transform.localRotation;
    localRotationY.y = 0;
    this.obj_RenderCamera.transform.localRotation = localRotationY;
    UnityEngine.Quaternion localRotationZ = this.obj_RenderCamera.transform.localRotation;
    localRotationZ.z = 0;
    this.obj_RenderCamera.transform.localRotation = localRotationZ;
    // Copies whichever projection size the main camera uses, so the captured image is framed the
    // same way.
    if (!UnityEngine.Camera.main.orthographic)
      this.obj_RenderCamera.camera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
    else
      this.obj_RenderCamera.camera.orthographicSize = UnityEngine.Camera.main.orthographicSize;
  }
  public virtual System.Collections.IEnumerator ProcessBlockFadeInOut()
  {
    // Covers the screen first. With an empty sceneName no load happens, and the plane just fades
    // in and back out.
    yield return this.StartCoroutine("ProcessMapBlockFadeIn");
    if (this.sceneName != string.Empty)
    {
      World.loadedLevelName = this.sceneName;
      UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
      // The level is replaced while the plane is fully opaque.
      UnityEngine.Application.LoadLevel(this.sceneName);
    }
    if (this.obj_Activate != null)
    {
      this.obj_Activate.SetActive(true);
      // Gives the activated object 0.2 s before the plane starts to fade out.
      yield return new UnityEngine.WaitForSeconds(0.2f);
    }
    yield return this.StartCoroutine("ProcessMapBlockFadeOut");
    yield return null;
  }
  /// <summary>
  /// Raises the block plane alpha every 0.02 s by starting a new copy of itself, in two speeds.
  /// Below 0.5 it adds 0.05 per step, so from 0 it takes about ten steps. Above that it adds 0.1
  /// per step, about five more steps to 1.
  /// </summary>
  public virtual System.Collections.IEnumerator ProcessMapBlockFadeIn()
  {
    yield return new UnityEngine.WaitForSeconds(0.02f);
    if (this.obj_BlockPlane.renderer.material.color.a < 0.5)
    {
      float alpha = this.obj_BlockPlane.renderer.material.color.a + 0.05f;
      UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
      color.a = alpha;
      this.obj_BlockPlane.renderer.material.color = color;
      yield return this.StartCoroutine("ProcessMapBlockFadeIn");
    }
    // The first branch does not return. Each frame that recursed through it checks this condition
    // again after the inner calls finish. By then the innermost call has set alpha to 1, so these
    // outer frames only take the else branch and wait one more frame each.
    if (this.obj_BlockPlane.renderer.material.color.a < 1.0)
    {
      float alpha = this.obj_BlockPlane.renderer.material.color.a + 0.1f;
      UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
      color.a = alpha;
      this.obj_BlockPlane.renderer.material.color = color;
      yield return this.StartCoroutine("ProcessMapBlockFadeIn");
    }
    else
    {
      UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
      color.a = 1f;
      this.obj_BlockPlane.renderer.material.color = color;
      yield return null;
    }
  }
  /// <summary>
  /// The mirror of the fade-in: it subtracts 0.05 while alpha is above 0.5, then 0.1 while it is
  /// above 0. It is an if/else-if, so each call takes only one step.
  /// </summary>
  public virtual System.Collections.IEnumerator ProcessMapBlockFadeOut()
  {
    yield return new UnityEngine.WaitForSeconds(0.02f);
    if (this.obj_BlockPlane.renderer.material.color.a > 0.5)
    {
      float alpha = this.obj_BlockPlane.renderer.material.color.a - 0.05f;
      UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
      color.a = alpha;
      this.obj_BlockPlane.renderer.material.color = color;
      yield return this.StartCoroutine("ProcessMapBlockFadeOut");
    }
    else if (this.obj_BlockPlane.renderer.material.color.a > 0.0)
    {
      float alpha = this.obj_BlockPlane.renderer.material.color.a - 0.1f;
      UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
      color.a = alpha;
      this.obj_BlockPlane.renderer.material.color = color;
      yield return this.StartCoroutine("ProcessMapBlockFadeOut");
    }
    else
    {
      UnityEngine.Color color = this.obj_BlockPlane.renderer.material.color;
      color.a = 0;
      this.obj_BlockPlane.renderer.material.color = color;
      // Only the final step hides the plane and the UI camera, which ends the block effect.
      this.obj_BlockPlane.SetActive(false);
      this.uiCamera.gameObject.SetActive(false);
    }
    yield return null;
  }
  public virtual System.Collections.IEnumerator ProcessScreenShotInOut()
  {
    // ReadPixels must run after rendering for the frame is done. It copies from
    // RenderTexture.active, which is why myRenderTexture is made active first. tex_ScreenShot has
    // to be at least as large as myRenderTexture.
    yield return new UnityEngine.WaitForEndOfFrame();
    UnityEngine.RenderTexture.active = this.myRenderTexture;
    this.tex_ScreenShot.ReadPixels(new UnityEngine.Rect(0.0f, 0.0f, this.myRenderTexture.width, this.myRenderTexture.height), 0, 0, false);
    this.tex_ScreenShot.Apply();
    this.uiCamera.gameObject.SetActive(true);
    this.obj_ScreenShotPlane.SetActive(true);
    UnityEngine.Rect rect = this.uiCamera.rect;
    // The UI camera viewport starts at x = 0, covering the screen, before it slides out.
    rect.x = 0;
    this.uiCamera.rect = rect;
    // Moves the render camera back under this object before the level load.
    this.obj_RenderCamera.transform.parent = this.gameObject.transform;
    if (this.sceneName != string.Empty)
    {
      World.loadedLevelName = this.sceneName;
      UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
      UnityEngine.Application.LoadLevel(this.sceneName);
    }
    if (this.obj_Activate != null)
    {
      this.obj_Activate.SetActive(true);
      yield return new UnityEngine.WaitForSeconds(0.2f);
    }
    // The sound plays once any activated object has had its 0.2 s; then the captured image slides
    // away.
    UnityEngine.AudioSource.PlayClipAtPoint(this.sound_RenderTextureMode, UnityEngine.Vector3.zero);
    yield return this.StartCoroutine("ProcessUICameraOut");
    yield return null;
  }
  /// <summary>
  /// Moves the UI camera viewport 0.02 to the left every 0.02 s by recursion. From 0 to -1 that is
  /// 50 steps, about one second plus frame time. After that the viewport is reset and the camera
  /// and screenshot plane are hidden.
  /// </summary>
  public virtual System.Collections.IEnumerator ProcessUICameraOut()
  {
    yield return new UnityEngine.WaitForSeconds(0.02f);
    float rectX = this.uiCamera.rect.x - 0.02f;
    UnityEngine.Rect rect = this.uiCamera.rect;
    rect.x = rectX;
    this.uiCamera.rect = rect;
    if (this.uiCamera.rect.x <= -1.0)
    {
      UnityEngine.Rect resetRect = this.uiCamera.rect;
      resetRect.x = 0;
      this.uiCamera.rect = resetRect;
      this.obj_ScreenShotPlane.SetActive(false);
      this.uiCamera.gameObject.SetActive(false);
    }
    else
      yield return this.StartCoroutine("ProcessUICameraOut");
    yield return null;
  }
  public virtual System.Collections.IEnumerator ProcessStarEffect()
  {
    this.sound_StarIdle.Play();
    // Spawns one star on every spawn point in random order. A random entry is drawn from
    // checkGameItems and removed, so ResetDataStarEffect must have refilled the pool first.
    for (int i = 0; i < this.StarPositions.Length; i++)
    {
      int index = UnityEngine.Random.Range(0, this.checkGameItems.length);
      UnityEngine.Vector3 position = this.StarPositions[(int) this.checkGameItems[index]].transform.position;
      UnityEngine.GameObject prefab = this.obj_Stars[UnityEngine.Random.Range(0, this.obj_Stars.Length)];
      UnityEngine.GameObject star = (UnityEngine.GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) prefab, position, prefab.transform.rotation);
      star.transform.parent = this.myTransform;
      float scale = UnityEngine.Random.Range(2f, 3.3f);
      star.SendMessage("SetInitScaleValue", scale, UnityEngine.SendMessageOptions.DontRequireReceiver);
      // Adds 0.001 × i to z, so every star sits at a different depth.
      float z = star.transform.position.z + 0.001f * i;
      UnityEngine.Vector3 starPosition = star.transform.position;
      starPosition.z = z;
      star.transform.position = starPosition;
      this.checkGameItems.RemoveAt(index);
      // Pauses 0.01 s whenever i is 0, 5, 10 and so on; for example, 12 spawn points give three
      // pauses.
      if (i % 5 == 0)
        yield return new UnityEngine.WaitForSeconds(0.01f);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    this.sound_StarIdle.Stop();
    if (this.sceneName != string.Empty)
    {
      UnityEngine.Debug.Log("load empty scene");
      World.loadedLevelName = this.sceneName;
      UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
      // Loads the "empty" level and waits for it before the synchronous load of the target level.
      this.async = UnityEngine.Application.LoadLevelAsync("empty");
      yield return this.async;
      UnityEngine.Application.LoadLevel(this.sceneName);
    }
    // Cleared after the load; Main set it to true before starting this coroutine.
    World.bSceneChangeEffect = false;
    if (this.obj_Activate != null)
    {
      this.obj_Activate.SetActive(true);
      yield return new UnityEngine.WaitForSeconds(0.2f);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    // After the new level shows, nearby stars drift toward a ring around CenterPos. A second later
    // the UI camera is hidden and the stars are removed one by one.
    this.RePositionStars(this.CenterPos);
    yield return new UnityEngine.WaitForSeconds(1f);
    this.uiCamera.gameObject.SetActive(false);
    this.StartCoroutine_Auto(this.DestoryStars());
    yield return null;
  }
  public virtual System.Collections.IEnumerator ProcessEnglishStarEffect()
  {
    int letterIndex = 0;
    this.sound_StarIdle.Play();
    for (int i = 0; i < this.StarPositions.Length; i++)
    {
      int index = UnityEngine.Random.Range(0, this.checkGameItems.length);
      UnityEngine.Vector3 position = this.StarPositions[(int) this.checkGameItems[index]].transform.position;
      // The index is incremented before it is used, so the first star uses element 1, and element
      // 0 comes only after the wrap. With 3 prefabs the order is 1, 2, 0, 1, 2, 0. With a single
      // prefab it is always element 0.
      ++letterIndex;
      if (letterIndex == this.obj_EnglishStars.Length)
        letterIndex = 0;
      UnityEngine.GameObject prefab = this.obj_EnglishStars[letterIndex];
      UnityEngine.GameObject star = (UnityEngine.GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) prefab, position, prefab.transform.rotation);
      star.transform.parent = this.myTransform;
      float scale = UnityEngine.Random.Range(2f, 3.3f);
      star.SendMessage("SetInitScaleValue", scale, UnityEngine.SendMessageOptions.DontRequireReceiver);
      float z = star.transform.position.z + 0.001f * i;
      UnityEngine.Vector3 starPosition = star.transform.position;
      starPosition.z = z;
      star.transform.position = starPosition;
      this.checkGameItems.RemoveAt(index);
      if (i % 5 == 0)
        yield return new UnityEngine.WaitForSeconds(0.01f);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    this.sound_StarIdle.Stop();
    if (this.sceneName != string.Empty)
    {
      World.loadedLevelName = this.sceneName;
      UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
      this.async = UnityEngine.Application.LoadLevelAsync("empty");
      yield return this.async;
      UnityEngine.Debug.Log("sceneName : " + this.sceneName);
      UnityEngine.Application.LoadLevel(this.sceneName);
    }
    World.bSceneChangeEffect = false;
    if (this.obj_Activate != null)
    {
      this.obj_Activate.SetActive(true);
      yield return new UnityEngine.WaitForSeconds(0.2f);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    this.RePositionStars(this.CenterPos);
    yield return new UnityEngine.WaitForSeconds(1f);
    this.uiCamera.gameObject.SetActive(false);
    this.StartCoroutine_Auto(this.DestoryStars());
    yield return null;
  }
  public virtual System.Collections.IEnumerator ProcessBalloonEffect()
  {
    this.sound_StarIdle.Play();
    for (int i = 0; i < this.StarPositions.Length; i++)
    {
      int index = UnityEngine.Random.Range(0, this.checkGameItems.length);
      UnityEngine.Vector3 position = this.StarPositions[(int) this.checkGameItems[index]].transform.position;
      UnityEngine.GameObject prefab = this.obj_Balloons[UnityEngine.Random.Range(0, this.obj_Balloons.Length)];
      // Each balloon is created 20 units below its spawn point and scaled by a random 1.7 to 2.2
      // before it is parented.
      UnityEngine.GameObject balloon = (UnityEngine.GameObject) UnityEngine.Object.Instantiate((UnityEngine.Object) prefab, position + UnityEngine.Vector3.down * 20f, prefab.transform.rotation);
      balloon.transform.localScale = balloon.transform.localScale * UnityEngine.Random.Range(1.7f, 2.2f);
      balloon.transform.parent = this.myTransform;
      // Rises over 0.5 s to the spawn point. It is pushed back by 0.001 × i for a distinct depth
      // and lowered by a third of its rendered height.
      iTween.MoveTo(balloon, iTween.Hash("position", position + UnityEngine.Vector3.back * 0.001f * i + UnityEngine.Vector3.down * balloon.renderer.bounds.size.y / 3f, "time", 0.5f));
      this.checkGameItems.RemoveAt(index);
      if (i % 5 == 0)
        yield return new UnityEngine.WaitForSeconds(0.03f);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    this.sound_StarIdle.Stop();
    if (this.sceneName != string.Empty)
    {
      World.loadedLevelName = this.sceneName;
      UnityEngine.PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
      // Unlike the two star effects, the balloon effect loads the target level directly, with no
      // "empty" level in between.
      UnityEngine.Application.LoadLevel(this.sceneName);
    }
    World.bSceneChangeEffect = false;
    if (this.obj_Activate != null)
    {
      this.obj_Activate.SetActive(true);
      yield return new UnityEngine.WaitForSeconds(0.2f);
    }
    yield return new UnityEngine.WaitForSeconds(0.5f);
    // The balloons are popped after the load; PopBalloon hides the UI camera when it pops the last
    // one.
    this.StartCoroutine_Auto(this.PopBalloon());
    yield return null;
  }
  public virtual void ResetDataStarEffect()
  {
    // Refills the pool with every spawn-point index; for example, 4 points give [0, 1, 2, 3].
    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.checkGameItems, null))
      this.checkGameItems.Clear();
    this.checkGameItems = null;
    this.checkGameItems = new UnityScript.Lang.Array();
    int i = 0;
    while (i < this.StarPositions.Length)
    {
      this.checkGameItems.Add(i);
      ++i;
    }
    this.uiCamera.gameObject.SetActive(true);
  }
  public virtual void RePositionStars(UnityEngine.Vector3 pos)
  {
    float angle = 0.0f;
    float offsetX = 0.0f;
    float offsetY = 0.0f;
    int index = 0;
    // Stars and balloons are both found by the "SceneEffectStar" tag, so their prefabs have to
    // carry that tag.
    UnityEngine.GameObject[] stars = UnityEngine.GameObject.FindGameObjectsWithTag("SceneEffectStar");
    int count = stars.Length;
    while (index < count)
    {
      if (stars[index] != null)
      {
        float distance = UnityEngine.Vector3.Distance(stars[index].transform.position, pos);
        // Only sprites within 30 units of pos are moved; the others stay where they are.
        if (UnityEngine.Mathf.Abs(distance) < 30.0)
        {
          angle = UnityEngine.Random.value * 360f;
          // The integer overload of Random.Range excludes the upper bound, so the radius is a
          // whole number from 10 to 19.
          float radius = UnityEngine.Random.Range(10, 20);
          offsetX = UnityEngine.Mathf.Sin(angle) * radius;
          offsetY = UnityEngine.Mathf.Cos(angle) * radius;
          // Tweens each sprite over 2.5 s to a point at that radius around pos, keeping pos.z.
          iTween.MoveTo(stars[index], new UnityEngine.Vector3(offsetX + pos.x, offsetY + pos.y, pos.z), 2.5f);
        }
      }
      ++index;
    }
  }
  /// <summary>
  /// Destroys the tagged sprites one at a time, 0.1 s apart; ten stars take about one second. The
  /// null check skips any that are already gone.
  /// </summary>
  public virtual System.Collections.IEnumerator DestoryStars()
  {
    int index = 0;
    UnityEngine.GameObject[] stars = UnityEngine.GameObject.FindGameObjectsWithTag("SceneEffectStar");
    int count = stars.Length;
    while (index < count)
    {
      if (stars[index] != null)
      {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        UnityEngine.Object.Destroy(stars[index]);
      }
      ++index;
    }
  }
  public virtual System.Collections.IEnumerator PopBalloon()
  {
    UnityEngine.GameObject[] balloons = UnityEngine.GameObject.FindGameObjectsWithTag("SceneEffectStar");
    // Walks from the last balloon to the first. Every balloon except index 0 pops without waiting,
    // with a 0.02 s pause whenever i is divisible by 4.
    int i = balloons.Length - 1;
    while (i >= 0)
    {
      if (balloons[i] != null)
      {
        if (i == 0)
        {
          // The pop of element 0 is awaited, and only then is the UI camera hidden. If that
          // element is already gone, the camera stays on.
          yield return this.StartCoroutine("DestroyBalloons", balloons[i]);
          this.uiCamera.gameObject.SetActive(false);
        }
        else
        {
          this.StartCoroutine_Auto(this.DestroyBalloons(balloons[i]));
          if (i % 4 == 0)
            yield return new UnityEngine.WaitForSeconds(0.02f);
        }
      }
      --i;
    }
  }
  public virtual System.Collections.IEnumerator DestroyBalloons(UnityEngine.GameObject star)
  {
    float tempTime = 0.05f;
    star.SendMessage("ChangeMaterial", 0, UnityEngine.SendMessageOptions.DontRequireReceiver);
    // Grows the balloon by 1.5 in each axis over 0.05 s, then destroys it when the same time has
    // passed.
    iTween.ScaleBy(star, iTween.Hash("amount", UnityEngine.Vector3.one * 1.5f, "time", tempTime, "easetype", "linear"));
    yield return new UnityEngine.WaitForSeconds(tempTime);
    UnityEngine.Object.Destroy(star);
  }
  public virtual System.Collections.IEnumerator Main()
  {
    // Polls once per frame for a pending transition; each effect runs to its end before the next
    // poll.
    while (true)
    {
      if (this.bMapOutMode)
      {
        if (this.bMapMode)
        {
          yield return this.StartCoroutine("ProcessMapOut");
          this.bMapMode = false;
          this.bMapOutMode = false;
        }
        else
        {
          if (this.index_ChangeType == 0)
          {
            yield return this.StartCoroutine("ProcessBlockFadeInOut");
            // Resetting to 0 makes the block fade the default for the next transition.
            this.index_ChangeType = 0;
          }
          else if (this.index_ChangeType == 1)
          {
            yield return this.StartCoroutine("ProcessScreenShotInOut");
            this.index_ChangeType = 0;
          }
          else if (this.index_ChangeType == 2)
          {
            // This flag is true while a sprite effect runs; ProcessStarEffect clears it after the
            // level load.
            World.bSceneChangeEffect = true;
            yield return this.StartCoroutine("ProcessStarEffect");
            this.index_ChangeType = 0;
          }
          else if (this.index_ChangeType == 3)
          {
            World.bSceneChangeEffect = true;
            yield return this.StartCoroutine("ProcessEnglishStarEffect");
            this.index_ChangeType = 0;
          }
          else if (this.index_ChangeType == 4)
          {
            World.bSceneChangeEffect = true;
            yield return this.StartCoroutine("ProcessBalloonEffect");
            this.index_ChangeType = 0;
          }
          else
          {
            yield return this.StartCoroutine("ProcessBlockFadeInOut");
            this.index_ChangeType = 0;
          }
          // Clearing these flags lets SetSceneName accept a new request again.
          this.bMapOutMode = false;
          World.bDontQuit = false;
        }
      }
      yield return null;
    }
  }
}
