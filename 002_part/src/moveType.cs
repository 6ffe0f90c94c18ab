/*
 * How an ice piece (piece) drifts: none stays put, move01 drifts up and down, move02 side to side.
 */
public enum moveType
{
	none,
	move01,
	move02
}
