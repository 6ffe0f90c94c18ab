using UnityEngine;

public class DLAColor
{
	public enum PlatformColor
	{
		darkGray4,
		lightGray2
	}
}
