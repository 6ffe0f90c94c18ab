using UnityEngine;
using System.Collections.Generic;

public class PermissionManager : MonoBehaviour
{
	PermissionController permissionController;

	public PermissionController PermissionController { get { return this.permissionController; } }

	List<LevelPermissionData> levelPermissionList = new List<LevelPermissionData>();

	void Awake()
	{
		this.permissionController = GetComponentInChildren<PermissionController>();
	}

	// 서버에서 받은 권한 목록으로 교체한다
	public void SetPermissionData(List<LevelPermissionData> levelPermissionList)
	{
		this.levelPermissionList.Clear();

		if (levelPermissionList == null) return;

		this.levelPermissionList.AddRange(levelPermissionList);
	}

	public List<LevelPermissionData> GetLevelPermissionList()
	{
		return levelPermissionList;
	}
}
