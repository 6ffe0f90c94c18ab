/*
 * Fills an endless NGUI wrap-content list used to pick a birth year, month or day. OnEnable builds
 * a value table from startNumber up and hooks changeNumber to UIWrapContent, so each recycled row
 * shows the value for its real index. Centering springs the scroll view to the row of the set
 * year, month or day and turns the system UI camera off while it moves. OnFinished turns the
 * camera on again when the spring settles.
 */
using UnityEngine;

public class BirthScrollItemSetup : MonoBehaviour
{
	public int count;
	public int startNumber;
	public GameObject prefabItem;
	public UIScrollView targetScrollview;

	Transform[] items;
	GameObject itemParent;
	int[] itemArray;
	UIWrapContent endlessContent;
	
	ProfileBirthSelectPopup profileBirthSelectPopup;
	
	// testping
	public int wrindex, reindex, loop, index;
	
	public int year, month, day;
	
	// private
	private int firstCenterLocateY = 26;
	/// <summary>
	/// Fixed Y offset added to every spring target in Centering.
	/// </summary>
	private bool isBirthChange = true;

	void OnEnable()
	{
		// Example: count 12 and startNumber 1 give the values 1..12.
		itemArray = new int[count];

		for(int i = 0 ; i < count; i++)
		{
			itemArray[i] = startNumber + i;
		}

		itemParent = this.gameObject;
		items = this.gameObject.GetComponentsInChildren<Transform>();
		endlessContent = gameObject.GetComponent<UIWrapContent>();
		// Needs a UIWrapContent on this same object; a missing one throws here.
		endlessContent.onInitializeItem = changeNumber;
	}
	
	void Start()
	{
		profileBirthSelectPopup = transform.GetComponentInParent<ProfileBirthSelectPopup> ();
	}
	
	public void Centering()
	{
		
		// Turned off for the move if active; OnFinished turns it on again.
		if (PlatformUiCamera.Instance.IsCameraActiveState()) {
			PlatformUiCamera.Instance.SystemUICameraSetActive(false, false);
		}

		float moveDirection = 0;
		
		// Only the first non-zero of year, month and day is used. Rows are 150 units apart, and
		// year rows are counted from 2000. Example: month 3 gives -300, so the spring target y is
		// 300 + 26 = 326.
		if (year != 0) {
			moveDirection = -150 * (year - 2000);
		} 
		else if (month != 0) {
			moveDirection = -150 * (month - 1);
		} 
		else if (day != 0) {
			moveDirection = -150 *  (day - 1);
		} 
		targetScrollview.GetComponent<SpringPanel>().target = new Vector3( targetScrollview.transform.localPosition.x , -moveDirection + firstCenterLocateY, 0);
		targetScrollview.GetComponent<SpringPanel>().enabled = true;
		targetScrollview.GetComponent<SpringPanel>().onFinished = OnFinished;
	}
	
	/// <summary>
	/// Maps the wrap's real index onto itemArray so the list repeats. With count 12: real 0 gives
	/// index 0, real -1 gives 1, real 1 gives loop 1 and index 11, and real 12 gives 24 - 12 = 12,
	/// which wraps to 0. Positive indices step down through the table and non-positive ones step
	/// up.
	/// </summary>
	public void changeNumber(GameObject go, int wrap, int real)
	{	
		// 테스트 핑
		wrindex = wrap;
		reindex = real;
		
		index = 0;
		
		if (real > 0)
		{
			loop = 1 + real / count; // ++ 최초는 1
			index = loop * count - real; // --
			index = index == count ? 0 : index; // count 이면 0으로 만들어줌
		}
		else
		{
			index = -real % count; // ++ 최초는 2 - -1
		}
		
		int number = itemArray[index];
		go.GetComponent<MonthItemPrefabData>().SetNumberTargetText(number);
	}

	/// <summary>
	/// Called by the spring panel when it stops; turns the system UI camera on if it is off.
	/// </summary>
	public void OnFinished()
	{
		if (!PlatformUiCamera.Instance.IsCameraActiveState()) {
			PlatformUiCamera.Instance.SystemUICameraSetActive(true, true);
		}
	}
}
