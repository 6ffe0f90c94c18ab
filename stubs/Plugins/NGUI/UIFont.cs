// Stand-in for the NGUI font (not the original): keeps its dynamic font, material and bitmap font data.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
	public Material material;
	public BMFont bmFont;
}
