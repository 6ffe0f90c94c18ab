/*
 * Activates effect when a collider tagged Player and named PRITEVIO enters this object's trigger.
 */
using UnityEngine;

[System.Serializable]
public class PritevioFailAction_Blooming_105C3 : MonoBehaviour
{
	public GameObject effect;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Player" && other.gameObject.name == "PRITEVIO")
		{
			effect.SetActive(true);
		}
	}
}
