/*
 * Moves a set of objects horizontally every frame at a fixed speed, between the x positions of two
 * marker objects. Once an object passes the end marker, it wraps back to the start marker's x.
 */
using UnityEngine;

public class ParallaxScroller : MonoBehaviour
{
	public GameObject leftPos;
	public GameObject rightPos;
	
	private Vector3 vStartPos;
	private Vector3 vEndPos;
	
	/// <summary>
	/// It is -1 for leftward and 1 for rightward scrolling. Multiplying the distance past the end
	/// by it makes the wrap test positive only once an object has gone beyond the end.
	/// </summary>
	private int nFactor = -1;
	
	public enum Direction
	{
        left = 0,
        right = 1,
	};
	
	
	public GameObject[] objScrollArray;
	
	public Direction scrollDirection;
	
	public float fMoveSpeed = 1f;
	private float fSpeed = 1f;
	public bool isScroll = true; 
	
	
	void Start ()
    {
        Init();
    }
	
	/// <summary>
	/// Marker positions and speed are copied here once, so Init must be called again after moving
	/// the markers or changing direction or fMoveSpeed.
	/// </summary>
	public void Init()
	{
		if (scrollDirection == Direction.left) 
		{
			vStartPos = rightPos.transform.position;
			vEndPos = leftPos.transform.position;
			nFactor = -1;
			fSpeed = fMoveSpeed*nFactor;
		}
        else
        {
			vStartPos = leftPos.transform.position;
			vEndPos = rightPos.transform.position;
			nFactor = 1;
			fSpeed = fMoveSpeed;
		}
	}
	

	
	public void PlayScrollImg()
	{
		isScroll = true;
	}
	
	public void StopScrollImg()
	{
		isScroll = false;
	}
	
	void LateUpdate()
    {
		if (isScroll)
        {
			for (int i = 0; i < objScrollArray.Length; ++i)
            {
				objScrollArray[i].transform.position += new Vector3 (fSpeed, 0f, 0f) * Time.deltaTime;
				
				// Example moving left with the end at x = -5: an object at -5.1 gives (-0.1) * -1
				// = 0.1 > 0, so it jumps to the start x, keeping its y and z.
				if ((objScrollArray[i].transform.position.x - vEndPos.x) * nFactor > 0)
                {
					objScrollArray[i].transform.position = new Vector3(vStartPos.x, objScrollArray[i].transform.position.y, objScrollArray[i].transform.position.z);
                }
            }
        }
    }
}
