// Stand-in for the NGUI sprite atlas (not the original): a named sprite sheet that sprites refer to; the stand-in draws nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
