/*
 * Runs a drag-and-place game. Start builds placeItems from the items in
 * removeUnfitItemGameCon.findItemList and sets them in place. ControlInput handles pressing,
 * dragging with outline highlights, and release. A release succeeds when the destination's name is
 * contained in the name of the item's parent. Success zooms the camera to that destination, shows
 * a random success scene and the matching explanation, zooms back, and ends the game once every
 * item is placed. hitObj, itemDest and index are shared between ControlInput and the coroutines,
 * and index keeps the matched destination for ProceedSuccess.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetFitItemGameCon_E301_C4 : SHGameBase
{
  public RemoveUnfitItemGameCon_E301_C4 removeUnfitItemGameCon;

  public GameObject[] items;
  public GameObject[] itemDests;
  public GameObject[] itemDestOutLines;
  public GameObject[] ui_planes;
  public GameObject[] itemAnnounceScenes;
  public GameObject[] explainItemPlaceScenes;
  public GameObject gameDoneEff;

  public Transform[] placeItemTransforms;
  public Transform[] cameraZoomTransforms;
  public Transform cameraOringinTransform;

  public AudioSource scaleSound;
  public AudioSource touchSound;
  public AudioSource successSound;
  public AudioSource failSound;
  public AudioSource gameDoneSound;

  public Camera cam;

  public GUIStyle subtitleStyle = new GUIStyle();

  public float zoomCameraSize = 0.06f;
  public float originCameraSize = 0.16f;

  public float itemScaleRatio = 1.2f;
  public float itemScaleTime = 0.4f;
  public float cameraMoveTime = 0.5f;

  private GameObject[] placeItems;
  private Vector3 hitObjOriginPos = Vector3.zero;
  private Vector3 hitObjSize = Vector3.zero;
  private GameObject[] placeItemAnnounceScenes;
  private GameObject itemDest;
  private Vector3[] placeItemOriginScales;

  private bool isShowSubtitle = false;

  private int index;
  private int gamePlayCnt = 0;

  private void Start()
  {
    // The font scales with the screen, e.g. 1080 px high gives size 108.
    subtitleStyle.fontSize = Screen.height / 10;

    SetPlaceItems();
    // Taken after SetPlaceItems, so each stored scale lines up with placeItems by index.
    placeItemOriginScales = GetItemLocalScales(placeItems);
    startScene.SetActive(true);
  }

  private void Update()
  {
    if(Time.timeScale == 0)
      return;

    ControlInput();

    // Restarted every frame. While no hint is due, each run ends at the time check.
    StartCoroutine("CheckWaitTime");
  }

  private void ControlInput()
  {

    //! DragItem Setting
    if(isTouchEnable == true && GetTouch(gameCam, out ray) == true)
    {
      if(Physics.Raycast(ray, out hit) == true)
      {
        hitObj = hit.transform.gameObject;

        for(index = 0; index < placeItems.Length; ++index)
        {
          if(hitObj == placeItems[index])
          {
            StopGame();

            StopCoroutine("CheckWaitTime");
            StopScene(waitScenes);
            StopScene(placeItemAnnounceScenes[index]);

            //! Item's Scale Reset
            for(int i = 0; i < placeItems.Length; ++i)
            {
              if(placeItems[i].activeSelf == true)
              {
                iTween.Stop(placeItems[i]);
                placeItems[i].transform.localScale = placeItemOriginScales[i];
              }
            }

            // The size is kept for OnGUI, which places the subtitle half this height below the
            // item's centre.
            hitObjSize = hitObj.collider.bounds.size;
            // The collider is turned off because the item sits under the cursor. The drag and
            // release raycasts can then reach the destinations beneath it.
            hitObj.collider.enabled = false;
            hitObjOriginPos = hitObj.transform.position;
            touchSound.Play();

            placeItemAnnounceScenes[index].SetActive(true);

            isShowSubtitle = true;
            isDrag = true;
            break;
          }
        }
      }
    }
    else if(isDrag == true && GetDrag(gameCam, out ray) == true)
    {
      // Keeps the item's current screen depth, so it follows the cursor at the same distance from
      // the camera.
      Vector3 curScreenPoint = new Vector3(screenPoint.x, screenPoint.y, gameCam.WorldToScreenPoint(hitObj.transform.position).z);
      Vector3 curPosition = gameCam.ScreenToWorldPoint(curScreenPoint);

      hitObj.transform.position = curPosition;
      if(Physics.Raycast(ray, out hit) == true)
      {
        itemDest = hit.transform.gameObject;
        for(index = 0; index < itemDests.Length; ++index)
        {
          if(itemDest == itemDests[index])
          {
            for(int i = 0; i < itemDests.Length; ++i)
            {
              if(i == index)
              {
                itemDestOutLines[i].SetActive(true);
              }
              else
              {
                itemDestOutLines[i].SetActive(false);
              }
            }

            break;
          }

          // This is reached only when the hit object matches no destination, because a match
          // breaks out first. Every outline is then cleared.
          if(index == itemDests.Length - 1)
          {
            for(int i = 0; i < itemDestOutLines.Length; ++i)
            {
              itemDestOutLines[i].SetActive(false);
            }
          }
        }
      }
      else
      {
        for(int i = 0; i < itemDestOutLines.Length; ++i)
        {
          itemDestOutLines[i].SetActive(false);
        }
      }
    }
    else if(isDrag == true && GetTouchRelease(gameCam, out ray) == true)
    {
      isDrag = false;
      isShowSubtitle = false;

      for(int i = 0; i < itemDestOutLines.Length; ++i)
      {
        itemDestOutLines[i].SetActive(false);
      }

      if(Physics.Raycast(ray, out hit) == true)
      {
        itemDest = hit.transform.gameObject;
        for(index = 0; index < itemDests.Length; ++index)
        {
          // For example, a destination named "Shelf" accepts an item whose parent is named
          // "Item_Shelf". index is left at the match for the zoom and explanation.
          if((itemDest == itemDests[index]) &&
             (hitObj.transform.parent.name.Contains(itemDests[index].name)))
          {
            StartCoroutine("ProceedSuccess");
            break;
          }

          // Fail is declared only after the last destination has been checked without a match.
          if(index == itemDests.Length - 1)
          {
            StartCoroutine("ProceedFail");
          }
        }
      }
      else
      {
        StartCoroutine("ProceedFail");
      }
    }
  }

  private void SetPlaceItems()
  {
    // Sized from findItemList. Items are matched by name, and an entry with no same-named item
    // stays null.
    placeItems = new GameObject[removeUnfitItemGameCon.findItemList.Count];
    placeItemAnnounceScenes = new GameObject[placeItems.Length];

    if(removeUnfitItemGameCon != null)
    {
      for(int i = 0; i < placeItems.Length; ++i)
      {
        for(int j = 0; j < items.Length; ++j)
        {
          if(removeUnfitItemGameCon.findItemList[i].name == items[j].name)
          {
            placeItems[i] = items[j];
            placeItemAnnounceScenes[i] = itemAnnounceScenes[j];
            break;
          }
        }
      }
    }
    else
    {
      Debug.LogError("Please Check, removeUnfitItemGameCon linked");
    }

    for(int i = 0; i < placeItems.Length; ++i)
    {
      // Items are laid out in findItemList order at placeItemTransforms.
      placeItems[i].transform.position = placeItemTransforms[i].position;
      placeItems[i].SetActive(true);
    }
  }

  private IEnumerator ProceedSuccess()
  {
    // Counted before the animations, so the end test below sees the new total.
    ++gamePlayCnt;

    hitObj.collider.enabled = false;
    hitObj.SetActive(false);
    hitObj = null;

    GameObject successEffClone = Instantiate(successEff, itemDest.transform.position,
        successEff.transform.rotation) as GameObject;

    successEffClone.SetActive(true);
    successSound.Play();

    // Waits until the effect clone has been destroyed.
    while(successEffClone != null)
    {
      yield return null;
    }

    for(int i = 0; i < placeItems.Length; ++i)
    {
      placeItems[i].SetActive(false);
      ui_planes[i].SetActive(false);
    }

    // Zooms to the camera point for the destination matched at release.
    iTween.MoveTo(cam.gameObject, iTween.Hash("position", cameraZoomTransforms[index].position,
        "time", cameraMoveTime, "easetype", iTween.EaseType.linear));
    iTween.ValueTo(gameObject, iTween.Hash("from", originCameraSize, "to", zoomCameraSize,
        "time", cameraMoveTime,
        "onupdate", "ChangeCameraSize", "easetype", iTween.EaseType.linear));

    yield return new WaitForSeconds(cameraMoveTime);

    yield return null;

    int ranInx = UnityEngine.Random.Range(0, successScenes.Length);

    successScenes[ranInx].SetActive(true);
    while(successScenes[ranInx].activeSelf == true)
    {
      yield return null;
    }

    explainItemPlaceScenes[index].SetActive(true);
    while(explainItemPlaceScenes[index].activeSelf == true)
    {
      yield return null;
    }

    iTween.MoveTo(cam.gameObject, iTween.Hash("position", cameraOringinTransform.position,
        "time", cameraMoveTime, "easetype", iTween.EaseType.linear));
    iTween.ValueTo(gameObject, iTween.Hash("from", zoomCameraSize, "to", originCameraSize,
        "time", cameraMoveTime,
        "onupdate", "ChangeCameraSize", "easetype", iTween.EaseType.linear));

    yield return new WaitForSeconds(cameraMoveTime);

    yield return null;

    // Placed items had their collider turned off above, so only unplaced items reappear.
    for(int i = 0; i < placeItems.Length; ++i)
    {
      if(placeItems[i].collider.enabled == true)
      {
        placeItems[i].SetActive(true);
      }

      ui_planes[i].SetActive(true);
    }

    // For example, with three items the third success shows the end scene instead of starting
    // another turn.
    if(gamePlayCnt == placeItems.Length)
    {
      TrackPlayerInfo_EnglishLv03.EndGame(true);
      gameDoneEff.SetActive(true);
      gameDoneSound.Play();
      endScene.SetActive(true);
      gameObject.SetActive(false);
    }
    else
    {
      StartGame();
    }
  }

  private IEnumerator ProceedFail()
  {
    failSound.Play();

    // The item returns to the position saved on press, and its collider comes back on so it can be
    // picked again.
    hitObj.transform.position = hitObjOriginPos;
    hitObj.collider.enabled = true;
    hitObj = null;

    StartGame();
    return null;
  }

  private IEnumerator CheckWaitTime()
  {
    if((waitCheckTime + waitTime) < Time.time)
    {
      SetWaitCheckTimeFloatMax();
      waitScenes[UnityEngine.Random.Range(0, waitScenes.Length)].SetActive(true);

      for(int i = 0; i < placeItems.Length; ++i)
      {
        if(placeItems[i].activeSelf == true)
        {
          iTween.ScaleTo(placeItems[i], iTween.Hash("scale", placeItemOriginScales[i] * itemScaleRatio,
                                            "time", itemScaleTime, "looptype", "pingpong"));
        }
      }

      scaleSound.Play();
      // Items pulse to itemScaleRatio times their size and back. That takes two itemScaleTime
      // spans (0.8 s at 0.4), and then the exact scale is restored.
      yield return new WaitForSeconds(itemScaleTime * 2);
      yield return null;

      for(int i = 0; i < placeItems.Length; ++i)
      {
        if(placeItems[i].activeSelf == true)
        {
          iTween.Stop(placeItems[i]);
          placeItems[i].transform.localScale = placeItemOriginScales[i];
        }
      }
    }
  }

  private void OnGUI()
  {
    if(Time.timeScale == 0)
      return;

    if(isShowSubtitle == true)
    {
      string subtitle = hitObj.name;
      // The width is the text width plus half a font size of padding, and the height is 1.2 font
      // sizes.
      float width = subtitleStyle.CalcSize(new GUIContent(subtitle)).x + subtitleStyle.fontSize * 0.5f;
      float height = subtitleStyle.fontSize * 1.2f;
      float x = gameCam.WorldToScreenPoint(hitObj.transform.position).x - width * 0.5f;
      // Screen y grows upward but GUI y grows downward, so the point half the item's height below
      // its centre is flipped with Screen.height.
      float y = Screen.height - gameCam.WorldToScreenPoint(hitObj.transform.position
          - Vector3.up * (hitObjSize.y * 0.5f)).y;
      Rect rect = new Rect(x, y, width, height);

      GUI.Label(rect, subtitle, subtitleStyle);
    }
  }

  private void ChangeCameraSize(float f)
  {
    cam.orthographicSize = f;
  }

  /// <summary>
  /// Copies local scales in array order for later restoration.
  /// </summary>
  private Vector3[] GetItemLocalScales(GameObject[] array)
  {
    List<Vector3> tempList = new List<Vector3>();

    for(int i = 0; i < array.Length; ++i)
    {
      tempList.Add(array[i].transform.localScale);
    }

    return tempList.ToArray();
  }

  private void StartGame()
  {
    SetIsTouchEnable();
    SetWaitCheckTimeNow();
    OnInduceEff();
  }

  private void StopGame()
  {
    SetIsTouchDisable();
    SetWaitCheckTimeFloatMax();
    OffInduceEff();
  }
}
