/*
 * When an object tagged CollisionBox enters this trigger, waits delayTime seconds and then sends
 * that object ActionStart, which needs a receiver there.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OnTriggerEnter_110c1 : MonoBehaviour{
    public float delayTime;

    public virtual void Start(){}
	public virtual void Update(){}
	public virtual IEnumerator OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "CollisionBox"){
            yield return new WaitForSeconds(delayTime);
            other.gameObject.SendMessage("ActionStart");
		}
	}
    public virtual void Main(){}
}
