/*
 * Per-button data: its list index and the map child to activate.
 */
using UnityEngine;

public class MainSubjectButtonEvent : MonoBehaviour {
	
	public int subjectButtonNum;
	public int versionNum;
	
}
