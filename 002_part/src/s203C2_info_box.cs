/*
 * A single shared object that keeps decoration choices. SetBoxInfo appends them in order,
 * s203C2_setting_box reads them, and ResetData clears both the values and the write position.
 */
using UnityEngine;

[System.Serializable]
public class s203C2_info_box
{
	
    [System.NonSerialized]
    private static s203C2_info_box instance;
	
	int[] box_info;
	
	int count;
	public s203C2_info_box()
    {
		box_info = new int[4];
    }
	
    public static s203C2_info_box GetInstance()
    {
        
        if (instance == null)
        {
            instance = new s203C2_info_box();
			
        }
        return instance;
    }
	
	public virtual void SetBoxInfo(int index)
	{
		
		// Only four calls fit between resets, because the array has four slots.
		box_info[count] = index; 
		
		count++;
	}
	
	public virtual int[] GetBoxInfo()
	{
		// Returns the live array, so later writes show up for any holder of this reference.
		return box_info;
	}
	
	public virtual void ResetData()
	{
		count = 0;
		for( int i = 0; i < box_info.Length; i++ )
			box_info[i] = 0;
	}
}
