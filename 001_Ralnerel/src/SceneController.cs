/*
 * Slides scene objects with iTween along local x: show moves to the origin, hide to x 1800 and
 * move back to x -1800. When a tween ends, the scene's matching Complete method runs, which
 * deactivates hidden and moved-back scenes. Show and move back activate the object first so the
 * tween is visible.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
    public float speed;
    public iTween.EaseType easeTypeStart;
    
    public void ShowScene(SceneComponent pTartgetScene)
    {
		pTartgetScene.gameObject.SetActive(true);
        TweenScene(MoveType.ShowTween, pTartgetScene);
    }

    public void MoveBackScene(SceneComponent pTartgetScene)
    {
		pTartgetScene.gameObject.SetActive(true);
        TweenScene(MoveType.MoveBackTween, pTartgetScene);
    }

    /// <summary>
    /// Unlike the other two entry points, hiding does not activate the object and can be
    /// overridden.
    /// </summary>
    public virtual void HideScene(SceneComponent pTartgetScene)
    {
        TweenScene(MoveType.HideTween, pTartgetScene);
    }

    protected void TweenScene(MoveType pMoveType, SceneComponent pTartgetScene)
    {
        if (pMoveType == MoveType.ShowTween)
        {
            iTween.MoveTo(pTartgetScene.gameObject, iTween.Hash(
                "position", new Vector3(0, 0, 0),
				"islocal",true,
                "speed", speed,
                "time", 0.5f,
                "easetype", easeTypeStart,
                "oncompletetarget", pTartgetScene.gameObject,
                "oncomplete", "CompleteShowScene"
            ));
        }
        else if (pMoveType == MoveType.HideTween)
        {
            iTween.MoveTo(pTartgetScene.gameObject, iTween.Hash(
                "position", new Vector3(1800, 0, 0),
				"islocal",true,
                "speed", speed,
                "time", 0.5f,
                "easetype", easeTypeStart,
                "oncompletetarget", pTartgetScene.gameObject,
                "oncomplete", "CompleteHideScene"
            ));
        }
        else if (pMoveType == MoveType.MoveBackTween)
        {
            iTween.MoveTo(pTartgetScene.gameObject, iTween.Hash(
                "position", new Vector3(-1800, 0, 0),
				"islocal",true,
                "speed", speed,
                "time", 0.5f,
                "easetype", easeTypeStart,
                "oncompletetarget", pTartgetScene.gameObject,
                "oncomplete", "CompleteMoveBackScene"
            ));
        }
    }
}
