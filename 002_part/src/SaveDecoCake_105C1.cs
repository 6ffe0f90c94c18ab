/*
 * SaveAction maps a decoration name to one of four PlayerPrefs keys and an index from 0 to 2,
 * which RestoreDecoCake_105C1 later reads. For example, "kiwi" stores 2 under the second fruit
 * key.
 */
using UnityEngine;

[System.Serializable]
public class SaveDecoCake_105C1 : MonoBehaviour
{
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void SaveAction ( string s  )
	{
		string tag = s.ToString ();
		
		// Matching is exact and case-sensitive. A name that matches no branch leaves every key
		// unchanged.
		if(tag == "blueberry") 
			PlayerPrefs.SetInt("CakeDeco01_105C1", 0);
		
		else if(tag == "grape")
			PlayerPrefs.SetInt("CakeDeco01_105C1", 1);
		
		else if(tag == "cherry")
			PlayerPrefs.SetInt("CakeDeco01_105C1", 2);
		
		else if(tag == "banana")
			PlayerPrefs.SetInt("CakeDeco02_105C1", 0);
		
		else if(tag == "tangerine")
			PlayerPrefs.SetInt("CakeDeco02_105C1", 1);
		
		else if(tag == "kiwi")
			PlayerPrefs.SetInt("CakeDeco02_105C1", 2);
		
		else if(tag == "strawberry")
			PlayerPrefs.SetInt("CakeDeco03_105C1", 0);
		
		else if(tag== "orange")
			PlayerPrefs.SetInt("CakeDeco03_105C1", 1);
		
		else if(tag == "apple")
			PlayerPrefs.SetInt("CakeDeco03_105C1", 2);
		
		else if(tag == "pritevio")
			PlayerPrefs.SetInt("CakeDeco04_105C1", 0);
		
		else if(tag == "boots")
			PlayerPrefs.SetInt("CakeDeco04_105C1", 1);
		
		else if(tag == "swiper")
			PlayerPrefs.SetInt("CakeDeco04_105C1", 2);
	}
}
