/*
 * DecoAction reads the four cake decoration choices from PlayerPrefs and activates the matching
 * object in each array. If a key is absent, it falls back to index 0. Each key is deleted after
 * use, so a second call shows the index-0 defaults.
 */
using UnityEngine;

[System.Serializable]
public class RestoreDecoCake_105C1 : MonoBehaviour
{
	//check component
	public GameObject[] fruit01;
	public GameObject[] fruit02;
	public GameObject[] fruit03;
	public GameObject[] topDeco;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void DecoAction ()
	{
		//Fruit01
		if(PlayerPrefs.HasKey("CakeDeco01_105C1"))
		{
			// The stored value is used directly as an index. SaveDecoCake_105C1 writes 0 to 2, so
			// each array needs at least three entries.
			int indexFruit01;
			indexFruit01 = PlayerPrefs.GetInt("CakeDeco01_105C1");
			fruit01[indexFruit01].SetActive(true);
			PlayerPrefs.DeleteKey("CakeDeco01_105C1");
		}
		else
		{
			fruit01[0].SetActive(true);
		}
		
		//Fruit02
		if(PlayerPrefs.HasKey("CakeDeco02_105C1"))
		{
			int indexFruit02;
			indexFruit02 = PlayerPrefs.GetInt("CakeDeco02_105C1");
			fruit02[indexFruit02].SetActive(true);
			PlayerPrefs.DeleteKey("CakeDeco02_105C1");
		}
		else
		{
			fruit02[0].SetActive(true);
		}
		
		//Fruit03
		if(PlayerPrefs.HasKey("CakeDeco03_105C1"))
		{
			int indexFruit03;
			indexFruit03 = PlayerPrefs.GetInt("CakeDeco03_105C1");
			fruit03[indexFruit03].SetActive(true);
			PlayerPrefs.DeleteKey("CakeDeco03_105C1");
		}
		else
		{
			fruit03[0].SetActive(true);
		}
		
		//Deco04
		if(PlayerPrefs.HasKey("CakeDeco04_105C1"))
		{
			int indexTopDeco;
			indexTopDeco = PlayerPrefs.GetInt("CakeDeco04_105C1");
			topDeco[indexTopDeco].SetActive(true);
			PlayerPrefs.DeleteKey("CakeDeco04_105C1");
		}
		else
		{
			topDeco[0].SetActive(true);
		}
	}
}
