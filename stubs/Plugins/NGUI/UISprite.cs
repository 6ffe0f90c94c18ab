// Stand-in for the NGUI sprite widget (not the original): keeps its atlas, sprite name and fill amount.
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;
}
