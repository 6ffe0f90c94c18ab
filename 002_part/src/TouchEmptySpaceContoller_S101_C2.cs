/*
 * On each press, raycasts from the camera. When nothing is hit within 100 units, it spawns a copy
 * of particleObj at the touch point; when something is hit, it sends that object ActionStart.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchEmptySpaceContoller_S101_C2 : MonoBehaviour
{
	public GameObject particleObj;
	public float particleObjDistanceFromCam;
	public Camera cam;
	
	//	Use this for initialization
	public virtual void Start ()
	{
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
		if (Input.GetMouseButtonDown (0))	// 터치를 하면
		{
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);	// 이 화면의 위치로부터 광선을 발사하고
			RaycastHit hit = new RaycastHit ();	// 맞은 콜라이더 정보를 담는 변수를 만들어서
			if (!Physics.Raycast (ray, out hit, 100))	// 공간에다가 쏘면(아무 것도 맞히지 못하면)
			{
				// 게임중 포즈상태일 때 현실로 돌아가지 않도록
				if (Time.timeScale == 0)
					return;
				
				GameObject newParticle = (GameObject)(Instantiate (particleObj));	// 파티클 이펙트 생성하고
				// The z given to ScreenToWorldPoint is a distance from the camera, so
				// particleObjDistanceFromCam sets how far in front of it the sparkle appears.
				Vector3 particlePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,particleObjDistanceFromCam));	// 여기가 마우스가 눌려진 위치
				newParticle.gameObject.transform.position = particlePos;
				newParticle.active = true;
			}
			else	// 공간이 아닌 다른 콜라이더에 충돌하였으면
			{
				// Sent even while paused, since the pause check covers only the sparkle branch.
				hit.transform.gameObject.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}
}
