using UnityEngine;

public class E301C2_RandomItemIndex : MonoBehaviour {

	public static int KITCHEN=0, LIVINGROOM=1, BEDROOM=2, BATHROOM=3;
	public int[] itemTotalCount;
	
	private int[] randomIndex;
	private string[] itemName;

	private void Start()
	{
		Init();
		SetRandomIndex();
	}
	
	private void Init()
	{
		randomIndex = new int[itemTotalCount.Length];
		
		itemName = new string[] {"Microwave", "Pan", "Pot", "Refrigerator", "Clock", "Sofa", 
			"TV", "Bed", "Closet", "Pillow", "Soap", "Toothbrush"};
	}
	
	/// <summary>
	/// 각 카테고리 별 item 선택
	/// </summary>
	private void SetRandomIndex()
	{
		randomIndex[KITCHEN] = Random.Range(0, itemTotalCount[KITCHEN]);
		randomIndex[LIVINGROOM] = Random.Range(0, itemTotalCount[LIVINGROOM]);
		randomIndex[BEDROOM] = Random.Range(0, itemTotalCount[BEDROOM]);
		randomIndex[BATHROOM] = Random.Range(0, itemTotalCount[BATHROOM]);
	}
	
	/// <summary>
	/// 액션 진행을 위한 해당 카테고리의 random index를 넘김
	/// </summary>
	/// <returns>randomItem index</returns>
	/// <param name="index">해당 카테고리</param>
	public int GetItemIndexOf(int index)
	{
		return randomIndex[index];
	}
	
	/// <summary>
	/// 액션 진행을 위한 해당 카테고리의 문제 객체 string return
	/// </summary>
	/// <returns>The theme name index of.</returns>
	/// <param name="index">Index.</param>
	public string GetThemeNameIndexOf(int index)
	{
		return itemName[index];
	}
}
