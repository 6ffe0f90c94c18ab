/*
 * Keeps the stack of shown scenes, created in Start, with the front scene on top. SceneManager
 * checks CheckCurrentFrontStage before each Peek or Pop.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ScenePageController : MonoBehaviour
{
	Stack<SceneComponent> stackSceneComponent;
    bool bCheckCurrentFrontStage;

	void Start ()
    {
        stackSceneComponent = new Stack<SceneComponent>();
	}
   
    public bool CheckTargetPage(SceneComponent pTargetScene)
    {
        return stackSceneComponent.Contains(pTargetScene);
    }

    /// <summary>
    /// True when at least one scene is stacked; the result is also kept in the field.
    /// </summary>
    public bool CheckCurrentFrontStage()
    {
        if(stackSceneComponent.Count == 0)
        {
            bCheckCurrentFrontStage = false;
            return bCheckCurrentFrontStage;
        }

        bCheckCurrentFrontStage = true;
        return bCheckCurrentFrontStage;
    }
    
    public void PushScenePage(SceneComponent pSceneComponent)
    {
        stackSceneComponent.Push(pSceneComponent);
    }

    /// <summary>
    /// Peek and Pop throw InvalidOperationException on an empty stack.
    /// </summary>
    public SceneComponent PeekScenePage()
    {
        SceneComponent findSceneComponent = stackSceneComponent.Peek();
        return findSceneComponent;
    }

    public SceneComponent PopScenePage()
    {
        SceneComponent findSceneComponent = stackSceneComponent.Pop();
        return findSceneComponent;
    }
}
