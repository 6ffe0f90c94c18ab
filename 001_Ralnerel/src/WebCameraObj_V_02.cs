/*
 * Shows a device camera feed on a display quad as WebCameraObj does, but crops both the dummy and
 * the feed through material tiling and offset in SetTextureOffset. That method also fills the crop
 * fields that GetCameraTexture uses to copy pixels. OnEnable resets rotation, can size both the
 * display quad and ScreenShotObj to the UI camera view, and takes baseScale as absolute values.
 * The screenshot path starts in GetScreenShotObj. At end of frame it renders each enabled camera
 * in Camera_Array, in depth order, into one temporary RenderTexture. It reads that into a texture
 * shown on ScreenShotObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WebCameraObj_V_02 : MonoBehaviour {

	public GameObject DisplayTexture;
	public GameObject DumyImg;
	public GameObject ScreenShotObj;

	public bool isMinQuality;		// true = 최저화질모드 	
	public bool isFullScreenCamera;			// true = 가로형태 전체화면 출력	
	public bool isFullScreenShot;
	public Camera UICam;			// 체크한 UI 카메라
	public List<Camera> Camera_Array;

	private WebCamTexture webcamTexture;	
	private bool isWebCamPlaying = false;

	private Texture2D DT;
	private int Xoffset;
	private int Yoffset;
	private int texWidth;
	private int texHeight;
	private int BaseWebCamWidth;
	private Quaternion baseRotation;

	public int WidthPixel = 640;		// 버퍼스 카메라 가로 해상도
	public int HeightPixel = 480;		// 버퍼스 카메라 세로 해상도
	public int MacQualityFPS = 3;		// 맥에서 사용할 카메라 FPS

	public bool isSelfCamera = true;	// true = 셀카, false = 후면 카메라
	public bool isMirrorCamera = true;	// true = 거울모드 (가로대칭)
	public bool isAutoRotation = true;	// true = 회전 감지
	public bool StartWhenActivated = true;	// true = 카메라 자동실행

	public string GetCameraTextureFunctionName = "(Texture2D) GetCameraTexture()";	// 사진을 받을 함수명, 실행시 최종 이미지 리턴
	public string GetScreenShotObjFunctionName = "void GetScreenShotObj()";	// 사진을 받을 함수명, 실행시 최종 이미지 리턴
	public string GetScreenShotTextureFunctionName = "(Texture2D) getScreenshot(int a_Width, int a_Height)";	// 사진을 받을 함수명, 실행시 최종 이미지 리턴

	private float ScaleX = 1f;								// 거울모드 가로대칭 비율
	private Vector3 baseScale = Vector3.one;				// 오브젝트 본래 크기 저장

	void Awake() {
		baseRotation = DisplayTexture.transform.rotation;
	}

	// 설정값 초기화, 카메라 자동 실행
	void OnEnable() {
		// Clears any video rotation left by FixedUpdate from an earlier session.
		DisplayTexture.transform.rotation = baseRotation;

		Xoffset = 0;
		Yoffset = 0;
		texWidth = 0;
		texHeight = 0;
		BaseWebCamWidth = 0;
		webcamTexture = null;


		// 화면 비율 유지 전체화면 출력

		if (isFullScreenCamera) {			
			DisplayTexture.transform.localScale = Vector3.one;
			float height = 2.0f * UICam.orthographicSize;
			float width = height * UICam.aspect;
			
			float sizeWidth = width / DisplayTexture.collider.bounds.size.x;
			// The height-to-width ratio of the view: for a 2×3 view and a 1-unit collider, x scale
			// is 3 and y is 3×(2/3) = 2.
			float sizeHeight = height / width;	

			DisplayTexture.transform.localScale = new Vector3(sizeWidth, sizeWidth*sizeHeight, sizeWidth);
		}

		// The screenshot quad is sized like the display quad and left inactive until a capture is
		// shown on it.
		if (isFullScreenShot) {
			ScreenShotObj.SetActive(true);
			ScreenShotObj.transform.localScale = Vector3.one;
			float height = 2.0f * UICam.orthographicSize;
			float width = height * UICam.aspect;
			
			float sizeWidth = width / ScreenShotObj.collider.bounds.size.x;
			float sizeHeight = height / width;	
			
			ScreenShotObj.transform.localScale = new Vector3(sizeWidth, sizeWidth*sizeHeight, sizeWidth);
			ScreenShotObj.SetActive(false);
		}
	
		// Absolute values drop the negative x left by mirror mode on a previous enable, which
		// would otherwise make every ratio negative.
		baseScale = new Vector3(Mathf.Abs(DisplayTexture.transform.localScale.x), 
		                        Mathf.Abs(DisplayTexture.transform.localScale.y), 
		                        Mathf.Abs(DisplayTexture.transform.localScale.z));
			

		// 디스플레이 오브젝트를 초기 설정
		SetDummyImage();
 
		// 장치명을 가져온다.
		WebCamDevice[] devices = WebCamTexture.devices;

		if (devices.Length > 0) {
			string deviceName = string.Empty;

			//for 문을 사용해서 후방 카메라를 찾는다.
			for (int i = devices.Length - 1; 0 <= i; i--) {
				deviceName = devices[i].name;

				//전방 카메라를 찾으면 loop를 나간다.
				if (devices[i].isFrontFacing == isSelfCamera) {
					break;
				}
			}

			// 디바이스명과 WebCamTexture 가로, 세로, Fps를 설정해서 웹 카메라 텍스쳐를 만든다.
			if (!isMinQuality) {
				webcamTexture = new WebCamTexture(deviceName, WidthPixel, HeightPixel, MacQualityFPS);
			}
			else {
				webcamTexture = new WebCamTexture(deviceName);
			}

			Debug.Log("DeviceName : " + deviceName);

			// 기준 너비 값
			BaseWebCamWidth = webcamTexture.width;	
			
			if (StartWhenActivated) StartWebCam();

		}
	}

	void FixedUpdate() {
		if (isWebCamPlaying && isAutoRotation) {			
			DisplayTexture.transform.rotation = baseRotation*Quaternion.AngleAxis(webcamTexture.videoRotationAngle, Vector3.forward);
		}
	}
	

	void OnDisable() {
		isWebCamPlaying = false;
		if (webcamTexture != null) {
			webcamTexture.Stop();			
			Destroy(webcamTexture);
		}
		webcamTexture = null;
	}

	void SetDummyImage() {
		if (DumyImg != null) { 
			// After showing the dummy, the scale is reset to base, which also removes any mirror
			// flip.
			SetTextureOffset(DumyImg.renderer.material.mainTexture);
			DisplayTexture.transform.localScale = new Vector3(baseScale.x, baseScale.y, baseScale.z);
		}
	}

	void SetTextureOffset(Texture tex) {
		float origScaleRate = (float)tex.height / tex.width;
		float nowScaleRate = baseScale.y / baseScale.x;

		float tillingX = 1f;
		float tillingY = 1f;
		// 스크롤 할 offset 값
		float OffsetX = 0f;
		float OffsetY = 0f;
				
		// For a 640×480 texture on a 2×1 quad, 0.5 < 0.75. This gives a 640×320 crop with Yoffset
		// 80, tilingY ≈ 0.667 and offsetY ≈ 0.167.
		if (nowScaleRate >= origScaleRate) {
			texWidth = (int) (tex.height * (baseScale.x / baseScale.y));
			texHeight = tex.height;
			Xoffset = (int) ((tex.width - texWidth) * 0.5f);
			// Both offsets are set in each branch because the fields are shared, and a stale value
			// from the other branch would shift the crop.
			Yoffset = 0;
			tillingX = ((baseScale.x / baseScale.y) / ((float)tex.width / tex.height)); 
			OffsetX = (1-tillingX) * 0.5f;				
		}
		else {
			texWidth =  tex.width;
			texHeight = (int) (tex.width * (baseScale.y / baseScale.x));
			Yoffset = (int) ((tex.height - texHeight) * 0.5f);
			Xoffset = 0;
			tillingY = (baseScale.y / baseScale.x) / ((float)tex.height / tex.width);
			OffsetY = (1-tillingY) * 0.5f;
		}
		
		DisplayTexture.renderer.material.mainTexture = tex;		
		DisplayTexture.renderer.material.mainTextureScale = new Vector2(tillingX, tillingY);
		DisplayTexture.renderer.material.mainTextureOffset = new Vector2(OffsetX, OffsetY);
	}

	public void StartWebCam() {
		// 웹캠 재생
		isWebCamPlaying = false;
		webcamTexture.Play();

		if (webcamTexture.isPlaying) {
			StartCoroutine("CheckCamera");	
		}		
	}

	IEnumerator CheckCamera() {

		float CheckTime = 0f;
		bool isReady = true;

		// Waits until the reported width exceeds the width recorded at creation, up to 10 s of
		// frame time.
		while(webcamTexture.width <= BaseWebCamWidth) {
			CheckTime += Time.deltaTime;		
			if (CheckTime >= 10) {
				isReady = false;
				break;
			} 
			yield return null;
		}

		if (isReady) {			
			// The crop is recomputed from the feed's real size, replacing the dummy's tiling and
			// crop fields.
			Debug.Log("webcamTexture size X : " + webcamTexture.width + ", Y : " + webcamTexture.height);
			// 디스플레이 오브젝트의 비율
			SetTextureOffset(webcamTexture);

			// 거울모드(좌우 대칭)
			if (isMirrorCamera) {
				ScaleX = -1f;

				DisplayTexture.transform.localScale = new Vector3(ScaleX * baseScale.x, baseScale.y, baseScale.z);
			}

			isWebCamPlaying = true;
		}
	}

	public void StopWebCam() {
		if (webcamTexture != null) {
			isWebCamPlaying = false;
			webcamTexture.Stop();
			SetDummyImage();
		}
	}

	public void PlayWebCam() {
		if (webcamTexture != null) {
			isWebCamPlaying = true;
			webcamTexture.Play();  
		}
	}

	public void PauseWebCam() {
		if (webcamTexture != null) {
			isWebCamPlaying = false;
			webcamTexture.Stop(); 
		}
	}

	public Texture2D GetCameraTexture() {
		// Built at the crop size that SetTextureOffset last set, so before the feed is ready the
		// size comes from the dummy image.
		Texture2D resultImg = new Texture2D(texWidth, texHeight, TextureFormat.ARGB32, true);
		
		if (isWebCamPlaying) {
			Debug.Log("GetSnapShot");			
			Texture2D tempImg = new Texture2D(texWidth, texHeight, TextureFormat.ARGB32, true); 
			tempImg.SetPixels(webcamTexture.GetPixels(Xoffset, Yoffset, texWidth,texHeight)); 
			tempImg.Apply();

			for (int x = 0; x < resultImg.width; x++) {
				for (int y = 0; y < resultImg.height; y++) {
					if (isMirrorCamera) {
						// Mirror mode reads column width-1-x, so the copy matches the flipped
						// display.
						resultImg.SetPixel(x, y, tempImg.GetPixel(tempImg.width - 1 - x, y));
					}
					else {
						resultImg.SetPixel(x, y, tempImg.GetPixel(x, y));
					}
				}
			}
			resultImg.Apply();
			Destroy(tempImg);
		}
		
		return resultImg;
	}

	public void GetScreenShotObj() {
		// Capture runs only when there is a quad with a MeshRenderer to show it on.
		if (ScreenShotObj != null && ScreenShotObj.GetComponent<MeshRenderer>() != null) {
			StartCoroutine("ScreenShotCoroutine");
		}
	}

	IEnumerator ScreenShotCoroutine() {
		// Waits for end of frame, so the capture happens after this frame's rendering.
		yield return new WaitForEndOfFrame();
		Texture2D saveImg = getScreenshot(Screen.width, Screen.height);
		ScreenShotObj.renderer.material.mainTexture = saveImg;
		ScreenShotObj.SetActive(true);
	}

	public Texture2D getScreenshot(int a_Width, int a_Height) {
		// Making the temporary texture active is what lets ReadPixels read from it below.
		RenderTexture renderTexture = RenderTexture.GetTemporary(a_Width, a_Height, 16);
		RenderTexture.active = renderTexture;

		// 정렬한 후 캡쳐한다.
		Camera_Array.Sort(CompareCamera);

		// Depth 순서대로 카메라가 화면을 찍는다.
		foreach (Camera camera in Camera_Array) {
			// Disabled cameras are skipped. The rest draw into the same texture in ascending
			// depth, so higher-depth cameras paint over lower ones.
			if (camera.enabled) {
				// 렌더링 중에 Field of view 값이 변경되므로 연산후에 복구한다.
				float fovOld = camera.fov;

				camera.targetTexture = renderTexture;
				camera.Render();
				// Clearing targetTexture sends the camera back to rendering to the screen.
				camera.targetTexture = null;                                           

				camera.fov = fovOld;
			}
		}

		// 화면전체를 캡처한다. format과 mipChain 은 false 한다. 만약 성능이 떨어진다면 변경하는 것도 고려해 볼 것
		Texture2D result_Texture = new Texture2D(a_Width, a_Height, TextureFormat.RGB24, false);
		// Reads from RenderTexture.active, the texture every camera just rendered into.
		result_Texture.ReadPixels(new Rect(0, 0, a_Width, a_Height), 0, 0, false);
		result_Texture.Apply();
		
		RenderTexture.active = null;
		// The active texture is cleared before the temporary one is released back to the pool.
		RenderTexture.ReleaseTemporary(renderTexture);

		return result_Texture;
	}

	// 카메라 Depth 를 정렬
	public int CompareCamera(Camera x, Camera y) {
		// Null entries sort before all cameras, and the rest sort by ascending depth.
		if (x == null) {
			if (y == null) {
				return 0;
			}
			return -1;
		}

		if (y == null) return 1;

		int retval = x.depth.CompareTo(y.depth);

		if (retval != 0) {
			return retval;
		}

		return x.depth.CompareTo(y.depth);
	}
}
