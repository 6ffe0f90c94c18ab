/*
 * Both list methods only write a debug log, and parentContentMenuList is never touched.
 */
using UnityEngine;

public class ParentMenuContentListController : MonoBehaviour
{
	public GameObject parentContentMenuList;
	
	public void OpenContentList()
	{
		PDebug.Log("version 2.0 스크립트 주석처리해놓음, 업데이트시 확인바람");
	}
	
	public void CloseContentList()
	{
		PDebug.Log("version 2.0 스크립트 주석처리해놓음, 업데이트시 확인바람");
	}
}
