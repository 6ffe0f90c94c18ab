/*
 * On Start, randomly rearranges where the uiItem objects sit by running a Fisher–Yates pass that
 * swaps their transform positions, leaving the array order untouched.
 */
using UnityEngine;

// 9시 방향에 위치한 드로깅 아이템들을 랜덤하게 섞음
public class E301C6_RandomAttacher : MonoBehaviour {

	public GameObject[] uiItem;

	void Start () {
		Shuffle ();
	}
	
	void Update () {
	
	}

	void Shuffle() {
		for (int i = 0; i < uiItem.Length; i++) {
			Vector3 tempPos = uiItem[i].transform.position;
			// Random.Range with ints excludes the maximum, so ranIdx falls in [i, Length-1]. When
			// ranIdx equals i, the item stays where it is.
			int ranIdx = Random.Range(i, uiItem.Length);
			
			uiItem[i].transform.position = uiItem[ranIdx].transform.position;
			uiItem[ranIdx].transform.position = tempPos;
		}
	}
}
