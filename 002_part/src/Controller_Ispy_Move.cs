/*
 * Drives a find-the-hidden-items scene. A mouse press raycast from the main camera stores any
 * object tagged CollisionBox as the pending target, and SetTargetCamera consumes it. It aims the
 * camera action at the target and starts the paired interaction action when the name matches
 * interactionItems. For an answerItems name it centres the camera one unit in front, plays a find
 * animation and disables that answer's collider. Names are compared, and array positions pair up:
 * interactionItems[i] with actionItem_FindInteractionItem[i], and answerItems[i] with
 * actionItem_FindItem[i] and actionItem_FindEndItem[i]. When every answer is found the ending
 * action starts once.
 */
using UnityEngine;

public class Controller_Ispy_Move : MonoBehaviour {
	public NavMeshAgent agent;
	public GameObject actionItem_MoveCam;
	public GameObject[] actionItem_FindItem;					//아이템을 찾는 다른 귀여운 아이콘
	
	public GameObject[] actionItem_FindEndItem;					//아이템을 찾을 때 나오는 귀여운 애니메이션
	public GameObject actionItem_Ending;						//모든 아이템을 다 찾으면 나오는 귀여운 애니메이션
	
	public GameObject[] actionItem_FindInteractionItem;			//상호작용 오브젝트 액션
	
	public GameObject[] interactionItems;						//상호작용이 가능한 오브젝트
	public GameObject[] answerItems;							//정답 오브젝트
	public GameObject temp_CamPos;								//카메라를 이동시킬 위치
	
	public AudioSource sound_GameEnding;						//마지막에 사운드 연출이 있다면 연결
	public AudioSource sound_ItemGrab;
	public AudioSource[] sound_InteractionItems;
	
	private bool bItemEnd = false;
	
	private bool bMoveCam = false;								//클릭이 되었는지 여부
	private GameObject targetObject;
	
	private int findCount;
	
	void Start () {
		findCount = 0;
	}
	
	void Update () {
		//클릭 이벤트
		if (Input.GetMouseButtonDown (0)) {
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast (ray, out hit)) {
				// While paused the pending target stays as it was.
				if(Time.timeScale == 0) return;
				
				if(hit.transform.tag == "CollisionBox") {					//이곳에 닿이면 아이템을 얻는다
					bMoveCam = true;
					targetObject = hit.transform.gameObject;
				}
				else {
					// A press on anything else clears the pending target, so only the latest press
					// counts.
					bMoveCam = false;
					targetObject = null;
				}
			}
		}
	}
	
	void SetTargetCamera () {
		// The flag is reset at once so each press is consumed at most once.
		if(bMoveCam) {
			bMoveCam = false;
			if(targetObject != null) {
				// The camera first gets the raw target; the branches below may replace it with
				// temp_CamPos.
				actionItem_MoveCam.SendMessage("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);
				
				int count = 0;
				foreach(GameObject item in interactionItems) {												//상호작용돼는 오브젝트일 경우
					if(targetObject.name == item.name) {
						actionItem_FindInteractionItem[count].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						
						// Only the first two interaction entries get a camera close-up; any others
						// just start their action.
						if(count == 0) {					//암상자 전체화면액션
							// Moves temp_CamPos to the target and then one unit lower on Z, e.g. a
							// target at (2, 1, 5) gives (2, 1, 4), and aims the camera there.
							temp_CamPos.transform.position = targetObject.transform.position;
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, 
								temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 1);							
							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						}
						else if(count == 1) {				//이젤 전체화면액션
							temp_CamPos.transform.position = targetObject.transform.position;
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x,
								temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 1);
							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						}
						break;
					}
					count++;
				}
				
				
				count = 0;
				foreach(GameObject item in answerItems) {												//아이템 획득 처리
					if(targetObject.name == item.name) {
						Debug.Log("target id : "+count);
						//액션 카메라 이동
						temp_CamPos.transform.position = targetObject.transform.position;
						temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, 
							temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 1);
						actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						
						findCount ++;
						// The last find plays the end-item animation in place of the regular one;
						// both get the same index and answer object.
						if(findCount == answerItems.Length) {												//아이템 마지막 오브젝트 찾았다
							actionItem_FindEndItem[count].SendMessage("SetIndex", count, SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[count].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[count].SendMessage("SetObject", answerItems[count], SendMessageOptions.DontRequireReceiver);
						}
						else {				
							actionItem_FindItem[count].SendMessage("SetIndex", count, SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[count].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[count].SendMessage("SetObject", answerItems[count], SendMessageOptions.DontRequireReceiver);
						}
						
						//오브젝트 획득해서 사라진다(터치되지 않게)
						answerItems[count].collider.enabled = false;
						break;
					}
					count++;
				}
				
				// bItemEnd keeps the ending action from starting more than once.
				if(!bItemEnd) {
					if(findCount == answerItems.Length) {												//아이템 마지막 오브젝트 찾았다
						bItemEnd = true;
						actionItem_Ending.SetActive(true);
						actionItem_Ending.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
				
				// Sent after all SetTarget messages, so the camera action starts with the final
				// target.
				actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
