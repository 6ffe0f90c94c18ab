/*
 * A camera actor: a camera rig moved by cutscenes and path games with the ActorBase motions.
 */
using UnityEngine;

public class ActorCam : ActorBase
{
}
