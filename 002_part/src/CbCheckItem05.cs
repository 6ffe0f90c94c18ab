/*
 * Shows one sub-item chosen by the manager and deactivates itself on success. ProcessStart reads
 * indexPlayActionItem from the CbMiniGameMgr on the object tagged MiniGameMgr, keeping the
 * previous index (0 at first) when no such object exists. EnableGameItem then shows that sub-item
 * and hides the rest. A success from the sub-item runs the base SuccessStep and hides this object;
 * failures from it are ignored.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItem05 : CbCheckItemBase
{
	public GameObject[] gameItems;
	public bool bReplayModeOnFailure;
	
	public int index_PlayActionItem = 0;
	
	public CbCheckItem05() {
		bReplayModeOnFailure = true;
	}
	
	public override void Awake ()
	{
		base.Awake();
	}
	
	public override void ResetData()
	{
		base.ResetData();
	}
	
	public override void ProcessStart ()
	{
		base.ProcessStart();
	
		// MiniItemMgr 오브젝트를 찾는다.
		GameObject MiniItemObject = GameObject.FindWithTag("MiniGameMgr");
		if( MiniItemObject != null )
		{		
			// MiniItemMgr 클래스를 찾는다
			CbMiniGameMgr MiniItemMgr = (CbMiniGameMgr)MiniItemObject.GetComponent( "CbMiniGameMgr" );
			index_PlayActionItem = MiniItemMgr.indexPlayActionItem;	
		}

		EnableGameItem(index_PlayActionItem);
		
	}
	
	public override void SuccessStep ()
	{
		base.SuccessStep();
		// Runs even when the base call returned early because of its guards, so the object is
		// hidden either way.
		myGameObject.SetActive(false);
	}
	
	public override void FailStep ()
	{
		base.FailStep();
	}
	
	// Order, Index, 일반 모드 까지 시간 연출 진행은 따로 구현
	// Order, Index, 일반 Item 경우
	// 해당 Item 의 Success Step 호출 
	public override void SuccessActionItem()
	{
		SuccessStep();
	}
	
	/// <summary>
	/// A failure reported by the sub-item does nothing here, so the check item stays active.
	/// </summary>
	public override void FailActionItem()
	{
	}
	
	
	public override void EnableGameItem(int currentindex)
	{
		Debug.Log (gameObject + " EnableGameItem " + currentindex);
		
		//currentindex 를 제외한 나머지는 비 활성화
		for( var i = 0; i < gameItems.Length ; i ++ )
		{
			// Same layout as CbCheckItem04: the chosen sub-item goes to local y 0 and starts, and
			// the others go to y 100 and are deactivated.
			if( i == currentindex )
			{
				gameItems[i].SetActive(true);
					
				// Y 위치 0  설정
				float gameItemPos = 0;		
				Vector3 pos	= gameItems[i].transform.localPosition;		
				pos.y = gameItemPos;		
				gameItems[i].transform.localPosition = pos;
				gameItems[i].SendMessage("EnableItems", true, SendMessageOptions.DontRequireReceiver);
				gameItems[i].SendMessage("StartAction", SendMessageOptions.DontRequireReceiver);
			}
			else
			{			
				//  위치 100  설정
				float gameItemPos2 = 100;	
				Vector3 pos2	= gameItems[i].transform.localPosition;	
				pos2.y = gameItemPos2;		
				gameItems[i].transform.localPosition = pos2;
				gameItems[i].SendMessage("EnableItems", false, SendMessageOptions.DontRequireReceiver);
				gameItems[i].SetActive(false);
				
			}		
		}
	}
}
