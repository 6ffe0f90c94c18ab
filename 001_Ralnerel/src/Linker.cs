/*
 * Gives static access to scene objects. Each property looks up its object by name with
 * GameObject.Find on first use and caches the component. It looks the object up again once the
 * cached one is destroyed, since Unity's null check treats destroyed objects as null. mainAtlas
 * instead reads the atlas from the Linker set in Awake. OnDestroy clears the caches but keeps
 * instance, while Reset also clears instance.
 */
using UnityEngine;

public class Linker : MonoBehaviour {
    
    public UIAtlas mainUiAtlasAsset;
    
    private static Linker instance;
    
    private static MainBackground _mainBg;
    private static MainSceneStart _mainSceneStart;
    private static MainController _main;
    private static HeartActionController _heartAction;
    private static HeaderController _HeaderController;
    
    private static StrongActionController _strongActionController;
    
    
    void Awake()
    {
        instance = this;
    }
    
    private void OnDestroy()
    {
        _main 		= null;
        _mainBg 	= null;
        _heartAction = null;
        _HeaderController = null;
        _mainSceneStart = null;
        _strongActionController = null;
    }
    
    public static void Reset()
    {
        _main 		= null;
        _mainBg 	= null;
        _heartAction = null;
        _HeaderController 	= null;
        _mainSceneStart = null;
        _strongActionController = null;
        instance 	= null;
    }
    
    void SetInstance()
    {
    }
    
    public static UIAtlas mainAtlas
    {
        get
        {
            // Reading this before any Linker has run Awake, or after Reset, throws because
            // instance is null.
            return instance.mainUiAtlasAsset;
        }
    }

    public static MainBackground mainBg
    {
        get
        {
            if(_mainBg==null)
            {
                // GameObject.Find sees only active objects, so if no active object has that name,
                // the GetComponent call throws instead of returning null.
                _mainBg = GameObject.Find("MainBackground").GetComponent<MainBackground>();
            }
            
            return _mainBg;
        }
    }
   
    public static MainSceneStart mainSceneStart
    {
        get
        {
            if(_mainSceneStart==null)
            {
                _mainSceneStart = GameObject.Find("PlatformMainSceneController").GetComponent<MainSceneStart>();
            }
            
            return _mainSceneStart;
        }
    }
    
    public static MainController main
    {
        get
        {
            // The implicit bool conversion here applies the same destroyed-object check as the ==
            // null test used above.
            if (!_main)
            {
                _main = GameObject.Find("MainController").GetComponent<MainController>();
            }
            
            return _main;
        }
    }
    
    public static HeartActionController heartAction
    {
        get
        {
            if (!_heartAction)
            {
                _heartAction = GameObject.Find("HeartActionController").GetComponent<HeartActionController>();
            }
            
            return _heartAction;
        }
    }
    
     public static HeaderController headerController
    {
        get
        {
            if (!_HeaderController)
            {
                _HeaderController = GameObject.Find("header_hud").GetComponent<HeaderController>();
            }
            
            return _HeaderController;
        }
    }
    
    public static StrongActionController strongActionController
    {
        get
        {
            if (!_strongActionController)
            {
                _strongActionController = GameObject.Find("StrongActionController").GetComponent<StrongActionController>();
            }
            
            return _strongActionController;
        }
    }
}
