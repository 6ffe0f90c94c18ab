/*
 * Names the app's scene states as an enum, from Main to AppPreviewEnd. Main is 0, which is the
 * value of an unset field.
 */
using UnityEngine;

public enum AppSceneState
{
	Main,
	End,
	Exit,
	AppBg,
	AppFg,
	AppPreviewEnd,
	Play,
}
