/*
 * Instantiates a skin prefab from Resources under this object and keeps its SkinController, to
 * which tab colour changes and bottom-image display are forwarded. It prefers the skin named by
 * the service client's skin id when that skin is active, and otherwise uses the default skin.
 */
using UnityEngine;

public class MainBackground : MonoBehaviour 
{ 
	public SkinController skinController;
    public int currentIndex = 0;
    GameObject obj;

    void Start()
    {
        if (obj == null)
        {
            SetBotImgPrefeb();
        }
    }

    void SetBotImgPrefeb()
    {
        // 스킨 데이타 테스트
        if (OBBEVOServiceClient.skinInfo.GetActivity()) 
        {
            Object imgRes = Resources.Load("components/" + OBBEVOServiceClient.skinInfo.id);
            if (imgRes != null)
            {
                obj = Instantiate(imgRes) as GameObject;
            }
        }
        // Reached both when no skin is active and when no resource exists under the active skin's
        // id.
        if (obj == null)
        {
            obj = Instantiate(Resources.Load("components/MainSkin_Default")) as GameObject;
        }
        // The instance is reset to unit scale and zero local position so it lines up with this
        // object.
        obj.transform.parent = transform;

        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(true);

        skinController = obj.GetComponent<SkinController>();
    }

	public void ChangeBgColor(int tapIndex)
	{
		currentIndex = tapIndex;
		skinController.ChangeBgColor(currentIndex);
	}

    public void ShowBottonBG()
    {
        // Builds the prefab here when no controller has been stored yet, so this call works even
        // before Start has run.
        if (skinController == null) 
        {
            SetBotImgPrefeb();
        }

        skinController.HideBotImg();
        skinController.ShowBotImg();
    }
}
