/*
 * Runs a sorting game in which the player picks an item, then a box, and the pair is judged. Item
 * picks from Check_item_S202_C1 and box picks from Check_success_box_S202_C1 are ignored until
 * GameStart, and a box pick with no item chosen is ignored too. Items below index 5 belong in the
 * toy box, the rest in the waste basket. The first correct pair only ends the tutorial; after that
 * each success plays the item's action, and the end action fires once successCount reaches the
 * number of success actions.
 */
using UnityEngine;

public class Controller_classify_game : MonoBehaviour {
	//정리정돈 게임
	
	private int selectItemIndex = -1;										//선택된 아이템
	private int selectBoxIndex = -1;										//선택된 박스
	
	private int successCount;
	
	private int WASTE_BASKET = 0;
	private int TOY_BOX = 1;
	
	/// <summary>
	/// Records for each slot which of its two variants is shown (0 or 1); item and box_item are
	/// laid out in pairs per slot.
	/// </summary>
	private int[] item_random_index;
	
	private bool bStart;
	private bool bTutorialMode = true;						//튜토리얼 플레이 여부, 튜토리얼 진행 후 false로 변경
	
	public GameObject[] tutorialActionItem;
	public GameObject[] successActionItem;
	public GameObject[] failActionItem;
	public GameObject startActionItem;						//게임스타트 할 때 액션
	public GameObject endActionItem;						//게임 끝날 때 액션
	public GameObject touchWait;
	
	public GameObject[] item;
	public GameObject[] box_item;
	
	
	void Awake() {
		SetRandomItem();
	}
	
	public void GameStart() {
		bStart = true;											//게임 시작
		
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetRandomItem(){
		item_random_index = new int[10]; 
		
		for(int index=0; index<successActionItem.Length; index++) {
			// The int overload of Random.Range excludes the upper bound, so this is 0 or 1; e.g.
			// slot 3 with 1 activates item[7].
			item_random_index[index] = Random.Range(0, 2);
			item[index*2+item_random_index[index]].SetActive(true);
		}
	}
	
	public void SetSelectItemIndex (int num) {
		if(!bStart) return;										//게임중이 아니면 무시
		
		if(bTutorialMode) {										//튜토리얼 모드
			selectItemIndex = num;
			tutorialActionItem[0].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		else {
			selectItemIndex = num;
			touchWait.SetActive(true);
		}
	}
	
	public void SetSelectBoxIndex (int num) {
		if(!bStart) return;										//게임중이 아니면 무시
		if(selectItemIndex < 0) return;							//터치된 아이템이 없으면 무시
		
		selectBoxIndex = num;
		
		CheckCorrectBox();
	}
	
	public void SuccessStep () {
		
		// Removes the selection marker by name and hides touchWait before playing the result.
		Destroy(GameObject.Find("Particle(Clone)"));
		touchWait.SetActive(false);
		
		if(bTutorialMode) {										//튜토리얼 모드
			tutorialActionItem[1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			bTutorialMode = false;
		}
		else {
			successActionItem[selectItemIndex].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			
			// Only toy-box items get a SetObject call, naming the box_item variant in the same
			// pair position as the item that was shown.
			if(selectItemIndex < 5)
			{
				successActionItem[selectItemIndex].SendMessage("SetObject", box_item[selectItemIndex*2+item_random_index[selectItemIndex]], 
					SendMessageOptions.DontRequireReceiver);
			}
			
			successCount++;
			
			if(successCount >= successActionItem.Length)
				endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		
		// Clearing the selection makes the next box pick wait for a new item; FailStep leaves it
		// set, so the player can try another box.
		selectItemIndex = -1;
	}
	
	public void FailStep () {
		failActionItem[selectBoxIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public void CheckCorrectBox () {
		Debug.Log("selectIndex : "+selectItemIndex+", selectBoxIndex : "+selectBoxIndex);
		
		// Example: item 2 with box 1 succeeds; item 7 with box 1 fails and plays
		// failActionItem[1].
		if((selectItemIndex < 5 && selectBoxIndex == TOY_BOX) || (selectItemIndex >= 5 && selectBoxIndex == WASTE_BASKET))
			SuccessStep();
		else
			FailStep();
	}
}
