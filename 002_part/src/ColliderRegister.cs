/*
 * ActionStart hands the assigned col object to GameInfoSingleton's SetColliders; Start does
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class ColliderRegister : MonoBehaviour
{
	// check component
	public GameObject col;

	public virtual void Start()
	{
	}

	public virtual void ActionStart()
	{
		GameInfoSingleton.GetInstance().SetColliders( col );
	}
}
