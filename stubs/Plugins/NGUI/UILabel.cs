// Stand-in for the NGUI text label widget (not the original): keeps its text, font size and overflow method.
public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ResizeHeight
	}

	public string text = "";
	public int fontSize = 16;
	public Overflow overflowMethod = Overflow.ShrinkContent;
}
