/*
 * Marks this object to survive every later scene load, starting from its first Start.
 */
using UnityEngine;

public class PlatformDontDestroy : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
}
