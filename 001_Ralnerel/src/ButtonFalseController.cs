/*
 * Hides the monthly purchase button and shifts the remaining purchase button right by 381 local
 * units. It then places the gimmick character and animation objects at movePosX. checkEnable lets
 * the shift run at most once per component, so repeated calls do not keep sliding the button.
 */
using UnityEngine;

public class ButtonFalseController : MonoBehaviour {	
	
	public GameObject PurchaseButton;
	public GameObject MonthlyPurchaseButton;
	
	//계정설정창 - 메일작성 하려가기 기믹캐릭터 이미지 움직임
	public GameObject gimmickCharGob;
	public GameObject gimmickAniGob;
	public float movePosX;
	
	
	bool checkAnd = true;
	bool checkEnable = true;
	
	
	public void CheckTargetPlatform()
	{
		if( checkAnd )
		{
			Debug.Log( "and" );
		}		
	}
	
	void ButtonFalse()
	{			
		MonthlyPurchaseButton.SetActive(false);
		OtherButtonTransformMove();
	}
	
	void OtherButtonTransformMove()
	{
		if( checkEnable )
		{
			Vector3 pTr = PurchaseButton.transform.localPosition;
			// For example, a button at x = -190 ends at x = 191.
			PurchaseButton.transform.localPosition = pTr + new Vector3 (381.0f, 0.0f, 0.0f);
			
			//계정설정창 - 메일작성 하려가기 기믹캐릭터 이미지 움직임			
			gimmickCharGob.transform.localPosition	= new Vector3( movePosX, -47.0f, 0.0f);
			gimmickAniGob.transform.localPosition	= new Vector3( movePosX, 0.0f, 0.0f);

			checkEnable = false;
		}
	}
}
