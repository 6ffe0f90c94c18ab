// Stand-in for the NGUI root (not the original): the virtual screen height the UI is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}
