/*
 * Turns trigger contacts into messages for the controller box and forwards toy animation requests
 * to a single toy. Objects whose tag contains ColliderTag are reported as crashes. Otherwise,
 * objects whose tag contains BlockColliderTag shake ShakeObj, show the blocking effect and are
 * reported as blocked. Each action method sends its own name as a message to the first active
 * entry of ToyObjs.
 */
using UnityEngine;

public class e211_W3_CrashCheckBox : MonoBehaviour {
	
	public GameObject				ControllerBox;					// 매니져 박스 오브젝트
	public GameObject				Eff_Blocking;					// 막혔을 경우 이펙트
	
	public GameObject				ShakeObj;						// 흔들림 오브젝트
	public GameObject[]				ToyObjs;						// 충돌 체크용 완구 오브젝트
	
	public string					ColliderTag = "UFO";			// 체크될 태그명
	public string					BlockColliderTag = "MiniGameItem";	// 장애물로 체크될 태그명
	public float					ShakeTime = 0.5f;				// 흔들일 시간
	public Vector3					ShakeVector = Vector3.zero;		// 흔들일 값
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter ( Collider other ) {
		// Tags match by substring and the crash tag is tested first, so a tag containing both
		// names is handled only as a crash.
		if( other.tag.Contains( ColliderTag ) ) {
			ControllerBox.SendMessage( "CrashObj", other.gameObject, SendMessageOptions.DontRequireReceiver );
		} else if( other.tag.Contains( BlockColliderTag ) ) {
			iTween.ShakeRotation( ShakeObj, iTween.Hash( "amount", ShakeVector
												   , "time", ShakeTime ) );
			Eff_Blocking.SetActive( true );
			
			ControllerBox.SendMessage( "CrashBlockObj", other.gameObject, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public void TalkAction() {
		// The loop stops after the first active toy; if none is active, no message is sent.
		foreach( GameObject obj in ToyObjs ) {
			if( obj.activeSelf ) {
				obj.SendMessage( "TalkAction", SendMessageOptions.DontRequireReceiver );
				break;
			}
		}
	}
	
	public void StopTalkAction() {
		foreach( GameObject obj in ToyObjs ) {
			if( obj.activeSelf ) {
				obj.SendMessage( "StopTalkAction", SendMessageOptions.DontRequireReceiver );
				break;
			}
		}
	}
	
	public void ScaleAction() {
		foreach( GameObject obj in ToyObjs ) {
			if( obj.activeSelf ) {
				obj.SendMessage( "ScaleAction", SendMessageOptions.DontRequireReceiver );
				break;
			}
		}
	}
	
	public void RotationAction() {
		foreach( GameObject obj in ToyObjs ) {
			if( obj.activeSelf ) {
				obj.SendMessage( "RotationAction", SendMessageOptions.DontRequireReceiver );
				break;
			}
		}
	}
	
	public void EffAction() {
		foreach( GameObject obj in ToyObjs ) {
			if( obj.activeSelf ) {
				obj.SendMessage( "EffAction", SendMessageOptions.DontRequireReceiver );
				break;
			}
		}
	}
}
