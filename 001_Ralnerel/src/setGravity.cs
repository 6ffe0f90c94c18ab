/*
 * A trigger that sets useGravity on the entering object's ActorChar to this component's UseGravity
 * value.
 */
using UnityEngine;

public class setGravity : MonoBehaviour {

	public bool UseGravity;

	void OnTriggerEnter(Collider other)
	{
		other.gameObject.GetComponent<ActorChar>().useGravity = UseGravity;
	}

}
