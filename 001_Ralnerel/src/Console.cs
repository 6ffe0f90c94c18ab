/*
 * Destroys its own GameObject when Start runs; Update is empty.
 */
using UnityEngine;

public class Console : MonoBehaviour
{
	public UILabel label;
	
	void Start()
	{
		Destroy (gameObject);	
	}
		
	
	void Update()
	{           
		
	}
}
