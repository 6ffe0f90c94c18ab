/*
 * Shows a device camera feed on a display quad, cropped to the quad's aspect, and shows a cropped
 * dummy image until the feed is ready. OnEnable resets the crop state and can size the quad to the
 * UI camera view. It stores baseScale, shows the dummy, picks a device and creates the
 * WebCamTexture. StartWebCam plays the feed, and CheckCamera waits for real frames before it sets
 * tiling, offset and mirroring and marks the feed as playing. GetSnapShot copies the same centered
 * crop in pixels, so it needs CheckCamera to have filled texWidth, texHeight and the offsets
 * first.
 */
using UnityEngine;
using System.Collections;

public class WebCameraObj : MonoBehaviour {

	public GameObject DisplayTexture;
	public GameObject DumyImg;

	public bool isMinQuality;		// true = 최저화질모드 	
	public bool isFulScreen;			// true = 가로형태 전체화면 출력	
	public Camera UICam;			// 체크한 UI 카메라

	private WebCamTexture webcamTexture;	
	private bool isWebCamPlaying = false;

	private Texture2D croppedDummyTexture;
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

	public string GetFunctionName = "(Texture2D) GetSnapShot()";	// 사진을 받을 함수명, 실행시 최종 이미지 리턴
	private float ScaleX = 1f;								// 거울모드 가로대칭 비율
	private Vector3 baseScale = Vector3.one;				// 오브젝트 본래 크기 저장
	
	void Awake() {
		// The rotation is captured once, so FixedUpdate's video rotation is always applied
		// relative to it.
		baseRotation = DisplayTexture.transform.rotation;
	}

	// 설정값 초기화, 카메라 자동 실행
	void OnEnable() {
		Xoffset = 0;
		Yoffset = 0;
		texWidth = 0;
		texHeight = 0;
		BaseWebCamWidth = 0;
		webcamTexture = null;


		// 화면 비율 유지 전체화면 출력

		if (isFulScreen) {			
			DisplayTexture.transform.localScale = Vector3.one;
			// An orthographic view is 2×orthographicSize tall. With size 1, aspect 1.5 and a
			// collider 1 unit wide, x scale is 3 and y is 3×Screen.height/Screen.width.
			float height = 2.0f * UICam.orthographicSize;
			float width = height * UICam.aspect;
			
			float sizeWidth = width / DisplayTexture.collider.bounds.size.x;
			float ratioHeight = (float) Screen.height/(float) Screen.width; 
			DisplayTexture.transform.localScale = new Vector3(sizeWidth, sizeWidth*ratioHeight, sizeWidth);
		}
	
		// Stored before any mirroring, so every crop ratio uses the unflipped size.
		baseScale = DisplayTexture.transform.localScale;
			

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
				// The requested resolution and FPS are only requests; CheckCamera uses the sizes
				// the texture actually reports.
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
			// The rotation is recomputed every physics step from the feed's reported angle about
			// z, undoing device rotation.
			DisplayTexture.transform.rotation = baseRotation*Quaternion.AngleAxis(webcamTexture.videoRotationAngle, Vector3.forward);
		}
	}
	

	void OnDisable() {
		isWebCamPlaying = false;
		if (webcamTexture != null) {
			// Stops and destroys the feed; nulling it makes the public Stop, Play and Pause
			// methods no-ops until the next enable.
			webcamTexture.Stop();			
			Destroy(webcamTexture);
		}
		webcamTexture = null;
	}

	void SetDummyImage() {
		if (DumyImg != null) {
			Texture2D dumyT2D = (Texture2D) DumyImg.renderer.material.mainTexture;

			// 0.75 = 3:4
			float origScaleRate = (float)dumyT2D.height / dumyT2D.width;
			float nowScaleRate = baseScale.y / baseScale.x;
			// 스크롤 할 offset 값
			int Xoffset = 0;
			int Yoffset = 0;
			// 덤미의 w, h
			int dumyTexW = 0;
			int dumyTexH = 0;

			if (nowScaleRate >= origScaleRate) {
				dumyTexW = (int) (dumyT2D.height * (baseScale.x / baseScale.y));
				dumyTexH = dumyT2D.height;
				Xoffset = (int) ((DumyImg.renderer.material.mainTexture.width - dumyTexW) * 0.5f);
			}
			else {
				dumyTexW = dumyT2D.width;
				dumyTexH = (int) (dumyT2D.width * (baseScale.y / baseScale.x));
				Yoffset = (int) ((dumyT2D.height - dumyTexH) * 0.5f);
			}

			// The previous crop is destroyed, so repeated calls do not pile up textures.
			if (croppedDummyTexture != null) { Destroy(croppedDummyTexture); croppedDummyTexture = null; }
				
			croppedDummyTexture = new Texture2D(dumyTexW, dumyTexH, TextureFormat.ARGB32, true); 
			croppedDummyTexture.SetPixels(dumyT2D.GetPixels(Xoffset, Yoffset, dumyTexW, dumyTexH)); 
			croppedDummyTexture.Apply();
				
			DisplayTexture.renderer.material.mainTexture = croppedDummyTexture;		
			DisplayTexture.transform.localScale = new Vector3(baseScale.x, baseScale.y, baseScale.z);
		}
	}

	public void StartWebCam() {
		// 웹캠 재생
		isWebCamPlaying = false;
		// If the feed is not playing right after Play, CheckCamera never runs, and the dummy stays
		// with isWebCamPlaying false.
		webcamTexture.Play();

		if (webcamTexture.isPlaying) {
			StartCoroutine("CheckCamera");	
		}		
	}

	IEnumerator CheckCamera() {

		float CheckTime = 0f;
		bool isReady = true;

		// Gives up after 10 s of accumulated frame time, leaving the dummy shown and crop values
		// unset.
		while(webcamTexture.width <= BaseWebCamWidth) {
			CheckTime += Time.deltaTime;		
			if (CheckTime >= 10) {
				isReady = false;
				break;
			} 
			yield return null;
		}

		if (isReady) {
			// 웹캠 사진의 비율
			float WebCamHeightRate = (float)webcamTexture.height / webcamTexture.width;
			// 디스플레이 오브젝트의 비율
			float ObjHeightRate = baseScale.y / baseScale.x;

			float tillingX = 1f;
			float tillingY = 1f;
			// 스크롤 할 offset 값
			float OffsetX = 0f;
			float OffsetY = 0f;
			
			// For a 640×480 feed on a 1×1 quad, texWidth is 480 and Xoffset 80. TilingX becomes
			// 0.75 and OffsetX 0.125, showing the middle three quarters.
			if (ObjHeightRate >= WebCamHeightRate) {
				texWidth = (int) (webcamTexture.height * (baseScale.x / baseScale.y));
				texHeight = webcamTexture.height;
				Xoffset = (int) ((webcamTexture.width - texWidth) * 0.5f);
				tillingX = ((baseScale.x / baseScale.y) / ((float)webcamTexture.width / webcamTexture.height)); 
				OffsetX = (1-tillingX) * 0.5f;				
			}
			else {
				texWidth =  webcamTexture.width;
				texHeight = (int) (webcamTexture.width * (baseScale.y / baseScale.x));
				Yoffset = (int) ((webcamTexture.height - texHeight) * 0.5f);
				tillingY = (baseScale.y / baseScale.x) / ((float)webcamTexture.height / webcamTexture.width);
				OffsetY = (1-tillingY) * 0.5f;
			}

			DisplayTexture.renderer.material.mainTexture = webcamTexture;		
			DisplayTexture.renderer.material.mainTextureScale = new Vector2(tillingX, tillingY);
			DisplayTexture.renderer.material.mainTextureOffset = new Vector2(OffsetX, OffsetY);

			// 거울모드(좌우 대칭)
			if (isMirrorCamera) {
				// A negative x scale flips the quad horizontally, giving the mirror view.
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
			// Restores the dummy crop and the unflipped base scale.
			SetDummyImage();
		}
	}

	public void PlayWebCam() {
		if (webcamTexture != null) {
			// The flag is set without rerunning CheckCamera, so the crop from the earlier start is
			// reused.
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

	public Texture2D GetSnapShot() {
		// When the feed is not playing, this texture is returned without any pixels written; it is
		// 0×0 before CheckCamera has finished.
		Texture2D resultImg = new Texture2D(texWidth, texHeight, TextureFormat.ARGB32, true);
		
		if (isWebCamPlaying) {
			Debug.Log("GetSnapShot");			
			Texture2D tempImg = new Texture2D(texWidth, texHeight, TextureFormat.ARGB32, true); 
			tempImg.SetPixels(webcamTexture.GetPixels(Xoffset, Yoffset, texWidth,texHeight)); 
			tempImg.Apply();

			// Pixels are copied one at a time; in mirror mode column x reads width-1-x, so the
			// image matches the flipped display.
			for (int x = 0; x < resultImg.width; x++) {
				for (int y = 0; y < resultImg.height; y++) {
					if (isMirrorCamera) {
						resultImg.SetPixel(x, y, tempImg.GetPixel(tempImg.width - 1 - x, y));
					}
					else {
						resultImg.SetPixel(x, y, tempImg.GetPixel(x, y));
					}
				}
			}
			resultImg.Apply();
			// The temporary copy is freed here; the returned texture belongs to the caller.
			Destroy(tempImg);
		}
		
		return resultImg;
	}
}
