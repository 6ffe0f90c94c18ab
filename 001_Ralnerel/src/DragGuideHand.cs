/*
 * Loops a drag demonstration: the guide hand starts at its remembered position, shows a press,
 * slides to TargetPosition with iTween, shows a release, waits and repeats. OnEnable captures the
 * start position and starts the loop. OnDisable stops everything and puts the hand back, so each
 * enable restarts cleanly. When isViewEff is set, a copy of Eff_Drag emits during the drag, and
 * MoveEnd hands it off and spawns a copy of Eff_Release.
 */
using UnityEngine;
using System.Collections;

public class DragGuideHand : MonoBehaviour 
{
    #region Public
    public GameObject Obj_GuideHand;
    public Transform TargetPosition;
    private Vector3 OriginPos;
    public float dragEndtime;
    public float EndDelay;
    public float releaseOffset;
    public iTween.EaseType easeType;
    public bool isViewEff;
    public ParticleEmitter Eff_Drag;
    public ParticleEmitter Eff_Release;
    private ParticleEmitter CloneDrag;
    #endregion

    

	// Use this for initialization
	void Start () {
        OriginPos = Obj_GuideHand.transform.position;
	}

    void OnEnable()
    {
        OriginPos = Obj_GuideHand.transform.position;
        StartCoroutine(Scheduler_Drag());
    }

    void OnDisable()
    {
        if (CloneDrag != null)
        {
            Destroy(CloneDrag.gameObject);
        }
        StopAllCoroutines();
        //드랙 가이드라인은 iTween을 실행시키기 때문에, 강제적으로 종료를 시켜야 할 경우 ->
        //원본 object transform 값을 강제로 변경 시켜줘야 하기 때문에 OnDisable에서
        //iTween을 중지시킨 다음 transform을 강재로 조작시켜줘야 한다.
        iTween.Stop(Obj_GuideHand);
        Obj_GuideHand.transform.position = OriginPos;
    }

    IEnumerator Scheduler_Drag()
    {
        //초기값
        Obj_GuideHand.transform.position = OriginPos;
        // sharedMaterial is edited, so every renderer sharing this material shifts too; the offset
        // toggles the main texture between x 0.5 and 0.
        Obj_GuideHand.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
        yield return new WaitForSeconds(0.5f);
        //집게손가락 누른다 - 클릭부터 시작. 클릭한 시점.
        if (isViewEff && Eff_Drag != null)
        {
            CloneDrag = Instantiate(Eff_Drag) as ParticleEmitter;
            CloneDrag.gameObject.SetActive(true);
            // The copy takes Eff_Drag's parent and position, so it appears wherever the template
            // is placed.
            CloneDrag.transform.parent = Eff_Drag.transform.parent;
            CloneDrag.transform.position = Eff_Drag.transform.position;
            CloneDrag.emit = true;
        }
        Obj_GuideHand.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0));
        yield return new WaitForSeconds(0.5f);

        //드래그 시작
        iTween.MoveTo(Obj_GuideHand, iTween.Hash("position", TargetPosition, "time", dragEndtime, "easeType", easeType, "oncomplete", "MoveEnd", "oncompletetarget", gameObject));
        // releaseOffset lengthens or shortens the pause after the tween's dragEndtime before the
        // release pose is shown.
        yield return new WaitForSeconds(dragEndtime + releaseOffset);

        //드래그 후 손놓는다.
        Obj_GuideHand.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
        yield return new WaitForSeconds(EndDelay);
        // Each pass starts a fresh coroutine and then ends, so this loop never stacks schedules.
        StartCoroutine(Scheduler_Drag());
    }

    void MoveEnd()
    {
        if (isViewEff)
        {
            if (CloneDrag != null)
            {
                CloneDrag.transform.parent = transform.parent;
                CloneDrag.emit = false;
                // The clone is reparented and left to finish its particles rather than destroyed;
                // clearing the reference keeps OnDisable from destroying it.
                CloneDrag = null;
            }

            if (Eff_Release != null)
            {
                ParticleEmitter tmp = Instantiate(Eff_Release) as ParticleEmitter;
                tmp.transform.parent = transform.parent;
                tmp.transform.position = Eff_Release.transform.position;
                tmp.gameObject.SetActive(true);
            }            
        }
    }
    // Update is called once per frame
	void Update () 
    {
	
	}
}
