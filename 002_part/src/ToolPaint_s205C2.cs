/*
 * The tool s205C2_Painter paints with.
 */
public enum ToolPaint_s205C2
{
	Brush
}
