/*
 * The tool painter paints with.
 */
public enum ToolPaint
{
	Brush
}
