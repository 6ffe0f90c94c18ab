/*
 * Keeps which part of the level 2 home is open (giftbox, door, letter, stickerbook and so on),
 * so that an object opens only while nothing else is, and whether the home takes taps at all.
 * It sits on the object named L2HomeManager.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class level2HomeManager : MonoBehaviour {
	public bool bTouchEnable = true;

	Dictionary<string, bool> openStates = new Dictionary<string, bool>();

	public void Set_Open(string s, bool b) {
		openStates[s] = b;
	}

	public bool Get_Open(string s) {
		bool b;
		return openStates.TryGetValue(s, out b) && b;
	}

	// A tap counts while touch is on and the game is not paused.
	public bool GetTouch() {
		return bTouchEnable && Time.timeScale != 0;
	}
}
