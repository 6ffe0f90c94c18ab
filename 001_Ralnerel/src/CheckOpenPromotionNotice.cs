using UnityEngine;

// 하단 프로모션 공지를 다시 열지 여부
public class CheckOpenPromotionNotice : MonoBehaviour
{
	public bool isClose = true;
	public string promotionId = string.Empty;
	public string recommandRandomAppId = string.Empty;
}
