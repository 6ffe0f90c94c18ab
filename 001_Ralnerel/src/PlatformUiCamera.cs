using UnityEngine;
/// <summary>
/// UI카메라를 핸들링 합니다. 
/// </summary>
public class PlatformUiCamera : MonoBehaviour {

    public bool typeGlobalValue = false;
    private bool check = false;
    private bool checkGlobal = false;
    private bool systemCamera = false;

    //팝업을 위한 카메라가 Off될지 체크한다. 

    static bool nomalCameraControl = false;

    private static PlatformUiCamera instance = null;
    private static PlatformUiCamera instanceGlobal = null;

    /// <summary>
    /// 팝업 생성에 포함되지 않은 전체 글로벌 카메라 입니다. 
    /// </summary>
    public static PlatformUiCamera Instance
    {
        get { return PlatformUiCamera.instanceGlobal; }

    }
    void OnEnable()
    {

        if (checkGlobal == false && typeGlobalValue == true)
        {
            instanceGlobal = this;
            checkGlobal = true;
        }

        if (check == false && typeGlobalValue == false)
        {
            instance = this;
            check = true;
        }
    }

    /// <summary>
    /// 시스템 UI 용 카메라로 활성화 합니다. 
    /// </summary>
    ///
    /// <param name="activeInHierarchy"></param>
    /// <param name="nomalCameraControlKey">true / false </param>
    public void SystemUICameraSetActive(bool activeInHierarchy, bool nomalCameraControlKey = false)
    {
        //작동을 할 수 있으나 의도를 할 수 없는 경우
        nomalCameraControl = nomalCameraControlKey;

        if (instanceGlobal != null)
        {
            instanceGlobal.GetComponent<UICamera>().useMouse = activeInHierarchy;
            instanceGlobal.GetComponent<UICamera>().useTouch = activeInHierarchy;
        }

        if (instance != null)
        {
            instance.GetComponent<UICamera>().useMouse = activeInHierarchy;
            instance.GetComponent<UICamera>().useTouch = activeInHierarchy;
        }
    }


    /// <summary>
    /// 일반적인 UI카메라 처리는 setActive(true) 시킵니다. 
    /// </summary>
    ///
    
    /// <param name="activeInHierarchy"></param>
    public void UICameraSetActive(bool activeInHierarchy)
    {
        if (nomalCameraControl == false)
        {
            return;
        }

        if (instanceGlobal != null)
        {
            instanceGlobal.GetComponent<UICamera>().useMouse = activeInHierarchy;
            instanceGlobal.GetComponent<UICamera>().useTouch = activeInHierarchy;
        }

        if (instance != null)
        {
            instance.GetComponent<UICamera>().useMouse = activeInHierarchy;
            instance.GetComponent<UICamera>().useTouch = activeInHierarchy;
        }
    }

    public bool IsCameraActiveState()
    {
        if (instanceGlobal.GetComponent<UICamera>().useMouse || instanceGlobal.GetComponent<UICamera>().useTouch)
        {
            return true;
        }

        return false;
    }

    public bool IsNomalCameraControl()
    {
        return nomalCameraControl;
    }



}
