/*
 * How many points per pixel Drawing measures the brush at; each value is that count.
 */
public enum Samples
{
	Samples4 = 4,
	Samples32 = 32
}
