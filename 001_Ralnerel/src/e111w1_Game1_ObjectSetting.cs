/*
 * Marks which kind of object (0, 1 or 2) a draggable item of the e111 W1 matching game is, so the
 * controller can tell the picked item and the one it is dropped on apart.
 */
using UnityEngine;

public class e111w1_Game1_ObjectSetting : MonoBehaviour {
	public int ObjectType;
}
