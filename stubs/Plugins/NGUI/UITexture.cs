// Stand-in for the NGUI texture widget (not the original): keeps the texture it shows.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}
