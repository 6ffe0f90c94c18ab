/*
 * Turns scene show and back events into stack changes and tweens. Start fetches the child page and
 * tween controllers, and RegisterScene subscribes to a scene's events. Showing pushes the scene
 * and slides the previous top back; going back pops the top and brings the scene beneath it
 * forward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SceneManager : MonoBehaviour
{
    ScenePageController scenePageController;
    SceneController sceneController;

	Stack<SceneComponent> stackSceneComponent;

	void Start ()
    {
        scenePageController = GetComponentInChildren<ScenePageController>();
        sceneController = GetComponentInChildren<SceneController>();
	}

	public void RegisterScene(SceneComponent pTartgetScene)
	{
        pTartgetScene.OnEventShow +=  SceneShowEvent;
        pTartgetScene.OnEventHide +=  SceneBackButtonEvent;

	}

    public void SceneShowEvent(SceneComponent pSceneComponent)
    {
        // A scene already on top is ignored, so repeated shows do not push it twice.
        if (scenePageController.CheckTargetPage(pSceneComponent))
        {
            //한번만 등록하기 위함
            SceneComponent nowList2 = scenePageController.PeekScenePage();
            if (nowList2 == pSceneComponent)
            {
                return;
            }
        }

        if (scenePageController.CheckCurrentFrontStage())
        {
            SceneComponent nowList = scenePageController.PeekScenePage();
            sceneController.MoveBackScene(nowList);

            // A target that is already in the stack but not on top is assumed to sit right under
            // the top. For [A, X, Y] with Y on top, showing X pops Y and X and pushes Y then X,
            // giving [A, Y, X].
            if (scenePageController.CheckTargetPage(pSceneComponent))
            {
                scenePageController.PopScenePage();//뒤로가기 눌렀을때 스택에 쌓인 scene를 빼준다.
                scenePageController.PopScenePage();
                sceneController.ShowScene(pSceneComponent);

                scenePageController.PushScenePage(nowList);
                scenePageController.PushScenePage(pSceneComponent);
            }
            else
            {
				scenePageController.PushScenePage(pSceneComponent);
                sceneController.ShowScene(pSceneComponent);
            }

        }
        else
        {
			scenePageController.PushScenePage(pSceneComponent);
            sceneController.ShowScene(pSceneComponent);
        }
    }

    public void SceneBackButtonEvent()
    {
        if (scenePageController.CheckCurrentFrontStage())
        {
            SceneComponent pop = scenePageController.PopScenePage();
            // If a scene is left under the popped one, it slides back in while the popped one
            // slides out. If the stack is now empty, the popped scene is only hidden. An empty
            // stack makes back do nothing.
            if (scenePageController.CheckCurrentFrontStage())
            {
                SceneComponent peek = scenePageController.PeekScenePage();

                sceneController.ShowScene(peek);
                sceneController.HideScene(pop);
            }
            else
            {
                sceneController.HideScene(pop);
            }

        }
    }

    public ScenePageController GetScenePageController()
    {
		return scenePageController;
    }

    public SceneController GetSceneController()
    {
		return sceneController;
    }
}
