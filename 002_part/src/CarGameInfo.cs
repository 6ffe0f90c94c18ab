/*
 * Shared singleton holding three counters, one each for car, rain and dirt events; each Set method
 * adds one and each Get method returns the current total.
 */
using UnityEngine;

[System.Serializable]
public class CarGameInfo
{
	[System.NonSerialized] 
	private static CarGameInfo instance;
	
	private int carCount;
	private int rainCount;
	private int dirtCount;
	
	/// <summary>
	/// Creates the single instance on first call; the counters are private and only ever increase.
	/// </summary>
	public static CarGameInfo GetInstance()
	{
		if ( instance == null )
			instance = new CarGameInfo ();
		
		return instance;
	}
	
	public virtual void SetCarEventCount ()
	{
		carCount++;
	}
	
	public virtual int GetCarEventCount ()
	{
		return carCount;
	}
	
	public virtual void SetRainEventCount ()
	{
		rainCount++;
	}
	
	public virtual int GetRainEventCount ()
	{
		return rainCount;
	}
	
	public virtual void SetDirtEventCount ()
	{
		dirtCount++;
	}
	
	public virtual int GetDirtEventCount ()
	{
		return dirtCount;
	}
}
