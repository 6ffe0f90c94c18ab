/*
 * Keeps the point total in memory: set by callers, read back, zeroed on platform reset.
 */
using UnityEngine;
using EncryptingAndDecrypting;
public class PointManager : MonoBehaviour 
{
	int point;

	public void ResetPritevioPlatform()
	{
		point = 0;
	}
	
	public int GetMyPoint()
	{
		return point;
	}
	
	public void SetPoint(int point)
	{
		this.point = point;
	}
}
