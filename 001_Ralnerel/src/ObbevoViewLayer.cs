using UnityEngine;

/// <summary>
/// Obbevo view layer.
/// UIPanel depth : main &lt; header &lt; page modal &lt; popup &lt; toast
/// </summary>
public class ObbevoViewLayer : MonoBehaviour 
{
	public const int LAYER_MAIN = 3;
	public const int LAYER_HEADER = 5;
	public const int LAYER_PAGE_MODAL = 50;
	public const int LAYER_POPUP = 300;
	public const int LAYER_TOAST = 350;
	
    public UIPanel mainLayer;
    public UIPanel toastLayer;
    public UIPanel pageModalLayer;
    public UIPanel popupLayer;
    public UIPanel headerLayer;


    void Awake()
    {
        mainLayer.depth = LAYER_MAIN;
        headerLayer.depth = LAYER_HEADER;
        pageModalLayer.depth = LAYER_PAGE_MODAL;
        popupLayer.depth = LAYER_POPUP;
        toastLayer.depth = LAYER_TOAST;
    }
}
