/*
 * The tool painter_e203_w3 paints with.
 */
public enum ToolPaint_e203_w3
{
	Brush
}
