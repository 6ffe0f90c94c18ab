/*
 * Lets menu back buttons run the scene manager's back navigation through a static call.
 */
using UnityEngine;

public static class SubMenuBackButton 
{ 
    public static void SubMenuBackButtonEvent()
    {
        PritevioPlatform.GetSceneManager().SceneBackButtonEvent();
    }
}
