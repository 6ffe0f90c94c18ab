/*
 * Switches emission of every legacy ParticleEmitter under ParticleObj on or off. On deactivation
 * it waits for the longest maxEnergy seen so far, so live particles can fade, and then disables
 * ParticleObj.
 */
using UnityEngine;
using System.Collections;

public class FadeOutParticleEmitter : MonoBehaviour {

	public GameObject ParticleObj;			// 비활성화를 할 파티클 오브젝트
	public string strSendMessage = "DeactivateParticle";	// 셋팅 오브젝트에 보낼 메시지

	public bool isOnEnable = true;			// Awake, OnEnable Flag
	private bool isActivate = true;			// FadeIn/FadeOut Flag
	private float fMaxTime;					// Particle 비활성화 시간

	void Awake() {
		// With no target assigned, the emitters under this object are used.
		if (ParticleObj == null) {
			ParticleObj = gameObject;
		}	
	}

	void OnEnable() {
		if (isOnEnable) {
			ActivateParticle();
		}
	}

	public void ActivateParticle() {
		isActivate = true;
		ChekcChildParticle();
	}

	public void DeactivateParticle() {
		isActivate = false;
		StartCoroutine("DeactivateParticleCoroutine");
	}

	IEnumerator DeactivateParticleCoroutine() {
		ChekcChildParticle();
		
		yield return new WaitForSeconds(fMaxTime);
		ParticleObj.SetActive(false);
	}

	/// <summary>
	/// 자식요소에서 파티클를 체크합니다.
	/// </summary>
	private void ChekcChildParticle() {
		if (ParticleObj.GetComponentsInChildren<ParticleEmitter>().Length > 0) {
			ParticleEmitter[] parts = ParticleObj.GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter childpart in parts) {
				childpart.emit = isActivate;
				// fMaxTime is never reset, so it keeps the largest maxEnergy seen across calls;
				// emitters with 2 and 3.5 give a 3.5 s wait.
				if (fMaxTime < childpart.maxEnergy) {
					fMaxTime = childpart.maxEnergy;
				}
			}
		}
	}
}
