/*
 * Plays a sprite-sheet animation by stepping a material's texture offset through a grid of XCount
 * columns and YCount rows, one cell every aniSpeed seconds. Update counts columns with timeCnt1
 * and rows with timeCnt2, and ends a loop when the rows run out. It stops after loopCount loops
 * unless loopCount is 0. When cBillboard.bilbodFlag is set, the object also copies the camera's
 * rotation plus rotationbilbod every frame.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Billboard
{
    public bool bilbodFlag;
    public GameObject mcamera;
    public Vector3 rotationbilbod;

    public Billboard()
    {
        rotationbilbod = Vector3.zero;
    }
}

[Serializable]
public class uv_ani : MonoBehaviour
{
    public Billboard cBillboard;
    public int XCount;
    public float aniSpeed;
    private int XCount2;
    private float XPos;
    public int YCount;
    private int YCount2;
    private float YPos;
    private float dealtime;
    public int loopCount;
    private int flagCount;
    public int noRender;
    private int noRenderCnt;
    private float xScale;
    private float yScale;
    private int timeCnt1;
    private int timeCnt2;

    public uv_ani()
    {
        aniSpeed = 0.1f;
        noRenderCnt = 1;
        timeCnt2 = -2;
    }

    public virtual void Start()
    {
        if (!cBillboard.mcamera)
            cBillboard.mcamera = GameObject.FindWithTag("MainCamera");
    }

    public virtual void Update()
    {
        // With loopCount 0 this plays forever; otherwise flagCount counts finished loops, and
        // cells stop once it reaches loopCount.
        if ((loopCount == 0) || (loopCount > flagCount))
        {
            if (dealtime <= 0)
            {
                if (timeCnt1 > (XCount - 1))
                {
                    timeCnt2++;
                    timeCnt1 = 0;
                }
                // timeCnt2 runs from -2 up to YCount-3, so it covers YCount rows; passing the end
                // starts the next loop and resets the noRender counter.
                if (timeCnt2 > (YCount - 3))
                {
                    timeCnt2 = -2;
                    noRenderCnt = 1;
                    flagCount++;
                }
                timeCnt1++;
                // The scale is recomputed only when a count changes: it is reset to 1 and then
                // divided, so XCount 4 gives a cell width of 0.25.
                if (XCount != XCount2)
                {
                    Vector2 vector = renderer.material.mainTextureScale;
                    vector.x = 1f;
                    renderer.material.mainTextureScale = vector;
                    xScale = renderer.material.mainTextureScale.x / XCount;
                    vector = renderer.material.mainTextureScale;
                    vector.x = xScale;
                    renderer.material.mainTextureScale = vector;
                    XCount2 = XCount;
                }
                if (YCount != YCount2)
                {
                    Vector2 mainTextureScale = renderer.material.mainTextureScale;
                    mainTextureScale.y = 1f;
                    renderer.material.mainTextureScale = mainTextureScale;
                    yScale = renderer.material.mainTextureScale.y / YCount;
                    mainTextureScale = renderer.material.mainTextureScale;
                    mainTextureScale.y = yScale;
                    renderer.material.mainTextureScale = mainTextureScale;
                    YCount2 = YCount;
                }
                // With XCount 4 and YCount 4, the first cell has timeCnt1 1 and timeCnt2 -2, so
                // the offset is (0, 0.25 × 6 = 1.5).
                XPos = xScale * (((float) timeCnt1) - 1);
                YPos = yScale * (((float) YCount) - timeCnt2);
                if ((loopCount == 0) || (loopCount > flagCount))
                {
                    // When noRender is nonzero, only the first noRender-1 cells of each loop are
                    // shown; skipped cells leave dealtime at zero, so counting goes on next frame
                    // without waiting.
                    if ((noRender == 0) || (noRender > noRenderCnt))
                    {
                        renderer.material.mainTextureOffset = new Vector2(XPos, YPos);
                        dealtime = aniSpeed;
                        noRenderCnt++;
                    }
                }
            }
            else
            {
                dealtime -= Time.deltaTime;
            }
        }
        if (cBillboard.bilbodFlag && (cBillboard.mcamera != null))
            transform.eulerAngles = cBillboard.mcamera.transform.eulerAngles + cBillboard.rotationbilbod;
    }
}
