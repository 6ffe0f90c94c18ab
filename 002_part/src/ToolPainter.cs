/*
 * Serializable settings holders for the painting tools, each with width defaulting to 1 so new
 * instances are usable as they stand.
 */
using System;
		
[System.Serializable]
public class LineTool_s205C2
{
		public float width;

		public LineTool_s205C2(){
			width = 1;
		}
}
[System.Serializable]
public class EraserTool_s205C2
{
		public float width;
		public float hardness;

		public EraserTool_s205C2(){
			width = 1;				
			hardness = 1;
		}
}
[System.Serializable]
public class BrushTool_s205C2
{
		public float width;
		public float hardness;
		public float spacing;

		public BrushTool_s205C2(){
			// hardness is left at 0 here, while the eraser sets it to 1.
			width = 1;
			spacing = 10;
		}	
}	
[System.Serializable]
public class Stroke_s205C2
{
		public bool enabled;
		public float width;

		public Stroke_s205C2(){
			width = 1;
		}
}	
