/*
 * The tool Ep105C3_Painter paints with.
 */
public enum ToolPaint_105C3
{
	Brush
}
