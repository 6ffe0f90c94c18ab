/*
 * Holds the number assigned to one picker row and shows it on the row's label.
 */
using UnityEngine;

public class MonthItemPrefabData : MonoBehaviour
{
	// 아이템 프리팹데이터
	public int number;
	public UILabel numberTargetText;

	public void SetNumberTargetText(int mNum)
	{
		number = mNum;
		numberTargetText.text = number.ToString();
	}
}
