// Stand-in for the NGUI basic sprite base class (not the original): the draw type shared by sprites and textures.
public class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Tiled
	}

	public Type type = Type.Simple;
}
