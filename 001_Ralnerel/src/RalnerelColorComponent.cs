using UnityEngine;

public class RalnerelColorComponent : MonoBehaviour
{
	/// <summary>
	/// Color platform List. 
	/// </summary>
    public DLAColor.PlatformColor dlaColor;
	public OBBEVOColor.PlatformColor obbevoColor;

	/// <summary>
	/// Class Color List. 
	/// </summary>
	public ApplyColor dlaApplyColor;
	public SpecifyColor obbevoSpecifyColor;

	private void Start()
	{
		obbevoSpecifyColor = gameObject.AddComponent<SpecifyColor>();
		obbevoSpecifyColor.pColor = obbevoColor;
	}
	/// <summary>
	/// Changes the color.
	/// </summary>
	/// <param name="dlaColor">Dla color.</param>
	/// <param name="obbevoColor">Obbevo color.</param>
	public void ChangeColor(DLAColor.PlatformColor dlaColor, OBBEVOColor.PlatformColor obbevoColor)
	{
		if(obbevoSpecifyColor != null)
		{
			obbevoSpecifyColor.ChangeColor(obbevoColor);
		}
	}
}
