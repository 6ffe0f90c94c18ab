/*
 * Passes trigger-area events to the clam: entry sets its trigger flag and target object, and exit
 * clears only the flag, so the last target stays stored.
 */
using UnityEngine;

public class TriggerObject_lv1_Review_3rd_C1 : MonoBehaviour
{
	public GameObject clam;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		clam.SendMessage("SetTrigger", true);
		clam.SendMessage("SetTargetObject", other.gameObject);
		print("OnTriggerEnter........");
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		clam.SendMessage("SetTrigger", false);
		print("OnTriggerExit........");
	}
}
