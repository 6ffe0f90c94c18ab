/*
 * Moves this object by scaled drag offsets, clamped to a rectangle, easing there over half a
 * second with a small random tilt. While the object touches checkItem, movement is frozen. When a
 * move finishes during that contact, the controller gets SuccessStep and the completion sound
 * plays.
 */
using System;
using UnityEngine;

[System.Serializable]
public class s205C2_sweep_effect_manager : MonoBehaviour {
public GameObject controller;

public GameObject checkItem;

public float speed;

public float minXPos;

public float maxXPos;

public float minYPos;

public float maxYPos;

public AudioSource sound_drag;

public AudioSource sound_complete;

Vector3 originRotation;

bool bStop;

bool bCompleteMove = true;

bool bTriggerEnter;

public virtual void  Start (){
originRotation = transform.eulerAngles;
}

public virtual void  Update (){
}

public virtual void  Stop (){
bStop = true;
}

/// <summary>
/// The offset is scaled by speed before clamping: speed 0.1 and pos (20,-5) shift the target by
/// (2,-0.5).
/// </summary>
public virtual void  Move ( Vector3 pos  ){
if(bStop)
return;
bCompleteMove = false;
var vec = gameObject.transform.position;
vec.x += pos.x * speed;
vec.y += pos.y * speed;
if(vec.x < minXPos)
vec.x = minXPos;
else if(vec.x > maxXPos)
vec.x = maxXPos;
if(vec.y < minYPos)
vec.y = minYPos;
else if(vec.y > maxYPos)
vec.y = maxYPos;
sound_drag.Play();
// iTween calls OnCompleteMove on this object when the half-second move ends.
iTween.MoveTo(gameObject , iTween.Hash("position" , vec , "time" , 0.5f , "oncomplete" , "OnCompleteMove" , "oncompletetarget" , gameObject));
iTween.RotateTo(gameObject , iTween.Hash("z" , UnityEngine.Random.Range(0 , 5) , "time" , 0.5f));
}

/// <summary>
/// bStop makes Move ignore further drags until OnTriggerExit clears it.
/// </summary>
public virtual void  OnTriggerEnter ( Collider other  ){
if(other.gameObject == checkItem)
{
bStop = true;
bTriggerEnter = true;
}
}

public virtual void  OnTriggerExit ( Collider other  ){
if(other.gameObject == checkItem)
{
bStop = false;
bTriggerEnter = false;
}
}

public virtual void  OnCompleteMove (){
if(bTriggerEnter)
{
controller.SendMessage("SuccessStep" , SendMessageOptions.DontRequireReceiver);
sound_complete.Play();
}
}

}
