using UnityEngine;
using System.Collections;
[System.Serializable]

/**
 * 효과음 ([O] [X] [?] 모양)
 */
public class s201C2_UIEffect : MonoBehaviour {
	public GameObject[] effect;
	private int activeCount = 0;
	
	public void Start () {
	
	}

	public void Update () {
		
	}
	/**
	* UI 애니메이션을 시작한다.
	*/
	public IEnumerator StartEffect()
	{
		yield return new WaitForSeconds(2); // 첫번째 오브젝트 활성화 전까지 대기시간
		print("effect[0].SetActive(true);");
		effect[0].SetActive(true);
	}
	/**
	* 다음 이펙트를 보여준다.
	*/
	public IEnumerator NextEffect()
	{
		yield return new WaitForSeconds(1);
		activeCount++;
		if(activeCount >= effect.Length)
			activeCount = 0;
		DisableEffect();
		effect[activeCount].SetActive(true);		
	}
	/**
	* 모든 오브젝트를 닫는다.
	*/
	public void DisableEffect()
	{
		foreach(GameObject ui in effect)
		   ui.SetActive(false);		
	}
}
