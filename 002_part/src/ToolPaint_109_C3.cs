/*
 * The tool painter_109_C3 paints with.
 */
public enum ToolPaint_109_C3
{
	Brush
}
