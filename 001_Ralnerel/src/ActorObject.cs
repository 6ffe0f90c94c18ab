/*
 * A prop actor (balloon, box and the like) moved by cutscenes and path games with the ActorBase
 * motions.
 */
using UnityEngine;

public class ActorObject : ActorBase
{
}
