/*
 * Spawns a short touch animation where a mouse click or a touch ends, unless TouchDisable was
 * called or the active skin is in use. Each spawned effect is parented to this object and
 * destroyed one second later.
 */
using UnityEngine;
using System.Collections;

public class TouchEffect : MonoBehaviour {

    private UICamera uiCamera;  
    private bool isTouch = true;
	
	// Use this for initialization
	void Start () {
        // Reads the input flags from the global UI camera, so PlatformUiCamera.Instance must exist
        // before Start.
        uiCamera = PlatformUiCamera.Instance.GetComponent<UICamera>();
	}
	
	// Update is called once per frame
	void Update () {

        // CANDY버전에서는 터치이펙트 사용하지 않음
        if (isTouch && !OBBEVOServiceClient.skinInfo.GetActivity())
        {

            // 마우스 입력 처리

            if (uiCamera.useMouse)
            {
                // Mouse input takes precedence: while useMouse is set, touches are not checked
                // even if useTouch is also set.
                if (Input.GetMouseButtonUp(0))
                {
                    GameObject go = Instantiate(Resources.Load("Animation/ObbevoTouchAnimation")) as GameObject;
                    go.transform.parent = transform;
                    go.transform.localScale = Vector3.one;
                    // The camera property needs a Camera on this object to map the screen point to
                    // world space.
                    go.transform.position = this.camera.ScreenToWorldPoint(Input.mousePosition);

                    StartCoroutine("AutoDistory", go);
                }
            }

            // Touch 입력 처리
            else if (uiCamera.useTouch)
            {
                if (Input.touchCount > 0)
                {
                    // Each touch that ends in the same frame gets its own effect, so two fingers
                    // lifted together spawn two.
                    for (int i = 0; i < Input.touchCount; ++i)
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Ended)
                        {
                            GameObject go = Instantiate(Resources.Load("Animation/ObbevoTouchAnimation")) as GameObject;
                            go.transform.parent = transform;
                            go.transform.localScale = Vector3.one;
                            go.transform.position = this.camera.ScreenToWorldPoint(Input.GetTouch(i).position);
                            StartCoroutine("AutoDistory", go);
                        }
                    }
                }
            }
        }
	}

    IEnumerator AutoDistory(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        Destroy(obj);
    }

    public void TouchEnable()
    {
        isTouch = true;
    }

    public void TouchDisable()
    {
        isTouch = false;
    }
}
