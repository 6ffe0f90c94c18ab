/*
 * Returns to a start scene: Start first destroys every object tagged DontDestroyObject, waits half
 * a second, then loads GoToScene_01.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
[Serializable]
public class Controller_GoToStart : MonoBehaviour
{
	public string GoToScene_01;
	
	public string GoToScene_02;
	
	public string GoToDevVersion;
	
	public IEnumerator Start()
	{
		DestroyObject();
		
		yield return new WaitForSeconds( 0.5f );
		
		Application.LoadLevel( GoToScene_01 );
	}
	
	public virtual void DestroyObject()
	{
		GameObject[] killObjects = GameObject.FindGameObjectsWithTag( "DontDestroyObject" );
		
		if( !RuntimeServices.EqualityOperator( killObjects, null ) )
		{
			foreach( var gameObj in killObjects )
			{
				UnityEngine.Object.Destroy( gameObj.gameObject );
				print( "Destroy==" );
			}
		}
	}
	
	/// <summary>
	/// Default scene names; values serialized on the component replace them when the scene loads.
	/// </summary>
	public Controller_GoToStart()
	{
		GoToScene_01 = "DLA_Landing_Korea";
		GoToScene_02 = "DLA_Landing_English";
		GoToDevVersion = "SelectEpisode_Download";
	}
	
	public virtual void Main()
	{
	}
	
}
