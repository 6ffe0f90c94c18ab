// Stand-in for the community UV-scrolling component: moves the main texture offset of its renderer by uvAnimationSpeed per second.
using UnityEngine;

public class ScrollingUVs : MonoBehaviour
{
	public Vector2 uvAnimationSpeed = Vector2.zero;
	private Vector2 uvOffset = Vector2.zero;

	private void LateUpdate()
	{
		uvOffset += uvAnimationSpeed * Time.deltaTime;
		if (GetComponent<Renderer>() != null && GetComponent<Renderer>().enabled)
		{
			GetComponent<Renderer>().material.mainTextureOffset = uvOffset;
		}
	}
}
