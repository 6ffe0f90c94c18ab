/*
 * 끝 좌표에 대한 정보
 */
public enum BezierControlPointSide
{
	/// <summary>
	/// None has the value zero, so an unset field of this enum reads as None.
	/// </summary>
	None,
	Left,
	Right,
};
