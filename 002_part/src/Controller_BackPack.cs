/*
 * Runs a backpack item check scene. Start reads World.sceneParam through CheckBackPackItemIndex to
 * pick one entry of CheckGameItems, activates only that entry and sends it StartAction, then seeds
 * random motion values for each CheckItems object. Update then makes those objects drift every
 * frame through IdleCheckItems. SuccessActionItem either moves on to the next game item through
 * setGameItem when IsMultipleQuestions is set, or changes scene using the nextSceneName entry at
 * the current index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
[Serializable]
public class Controller_BackPack : MonoBehaviour
{
	/// <summary>
	/// Shared index into CheckGameItems, cutscene_Hit and nextSceneName, which are all read at the
	/// same position, so each array needs an entry for every index that can be reached.
	/// </summary>
	public int index_CurrentGameItems;
	
	public bool IsMultipleQuestions;
	
	public int totalQuestionsCount;
	
	public GameObject[] CheckGameItems;
	
	public GameObject[] CheckItems;
	
	public GameObject[] cutscene_Hit;
	
	public string[] nextSceneName;
	
	private bool bClick;
	
	private bool bSuccess;
	
	/// <summary>
	/// The six per-item arrays are sized to CheckItems.Length in Start and must exist before the
	/// first Update reads them; the wave times start at zero and grow each frame.
	/// </summary>
	private float[] m_fTrailSpeed;
	
	private float[] m_fWaveXTime;
	
	private float[] m_fWaveYTime;
	
	private float[] m_fWaveLevel;
	
	private float[] m_fWaveXSpeed;
	
	private float[] m_fWaveYSpeed;
	
	public IEnumerator Start()
	{
		CheckBackPackItemIndex();
		
		foreach( var checkGameitem in CheckGameItems )
		{
			checkGameitem.SetActive( false );
		}
		
		CheckGameItems[index_CurrentGameItems].SetActive( true );
		CheckGameItems[index_CurrentGameItems].SendMessage( "StartAction", SendMessageOptions.DontRequireReceiver );
		
		int countCheckItem = CheckItems.Length;
		m_fTrailSpeed = new float[ countCheckItem ];
		m_fWaveXTime = new float[ countCheckItem ];
		m_fWaveYTime = new float[ countCheckItem ];
		m_fWaveLevel = new float[ countCheckItem ];
		m_fWaveXSpeed = new float[ countCheckItem ];
		m_fWaveYSpeed = new float[ countCheckItem ];
		
		int i = 0;
		
		foreach( var img_Item in CheckItems )
		{
			if( img_Item != null )
			{
				// Random ranges: trail speed 2 to 12, wave amplitude 0.01 to 0.05 world units, and
				// wave speeds 3 to 5 radians per second on each axis.
				m_fTrailSpeed[i] = 2.0f + UnityEngine.Random.value * 10.0f;
				
				m_fWaveLevel[i] = 0.01f + UnityEngine.Random.value * 0.04f;
				m_fWaveXSpeed[i] = 3.0f + UnityEngine.Random.value * 2.0f;
				m_fWaveYSpeed[i] = 3.0f + UnityEngine.Random.value * 2.0f;
				
				i += 1;
			}
		}
		
		yield return new WaitForSeconds( 10 );
	}
	
	public virtual void CheckBackPackItemIndex()
	{
		Debug.Log( "World.sceneParam = " + World.sceneParam );
		
		// Only these five exact strings change the index; any other value keeps the index set in
		// the inspector.
		if( World.sceneParam == "BackPackItem 0" )
		{
			index_CurrentGameItems = 0;
		}
		else if( World.sceneParam == "BackPackItem 1" )
		{
			index_CurrentGameItems = 1;
		}
		else if( World.sceneParam == "BackPackItem 2" )
		{
			index_CurrentGameItems = 2;
		}
		else if( World.sceneParam == "BackPackItem 3" )
		{
			index_CurrentGameItems = 3;
		}
		else if( World.sceneParam == "BackPackItem 4" )
		{
			index_CurrentGameItems = 4;
		}
		
		// Clamps to the last item, e.g. "BackPackItem 4" with three game items gives index 2.
		if( index_CurrentGameItems >= CheckGameItems.Length )
		{
			index_CurrentGameItems = CheckGameItems.Length - 1;
		}
	}
	
	public virtual void setGameItem()
	{
		foreach( var checkGameitem in CheckGameItems )
		{
			checkGameitem.SetActive( false );
		}
		
		CheckGameItems[index_CurrentGameItems].SetActive( true );
		CheckGameItems[index_CurrentGameItems].SendMessage( "StartAction", SendMessageOptions.DontRequireReceiver );
	}
	
	public virtual void Update()
	{
		IdleCheckItems();
	}
	
	public virtual void SuccessActionItem()
	{
		bSuccess = true;

		// With three items, index 0 or 1 advances and shows the next item; at index 2, or whenever
		// IsMultipleQuestions is false, the scene changes instead.
		if( IsMultipleQuestions && index_CurrentGameItems < CheckGameItems.Length - 1 )
		{
			index_CurrentGameItems++;
		
			Debug.Log( "====== SuccessActionItem - if ( IsMultipleQuestions : " + index_CurrentGameItems + "  =======" );
		
			setGameItem();
		}
		else
		{
			GameObject callObject = GameObject.FindWithTag( "AppMgr" );
		
			if( callObject != null )
			{
				// Scene change is handed to the object tagged AppMgr when one exists; otherwise
				// the target name is saved to World and PlayerPrefs and loaded directly.
				callObject.SendMessage( "SetChangeSceneMode", 0, SendMessageOptions.DontRequireReceiver );
				callObject.SendMessage( "SetSceneName" , nextSceneName[index_CurrentGameItems] , SendMessageOptions.DontRequireReceiver );
			}
			else
			{
				World.loadedLevelName = nextSceneName[index_CurrentGameItems];
				
				PlayerPrefs.SetString( "World.loadedLevelName", World.loadedLevelName );
				
				Application.LoadLevel( nextSceneName[index_CurrentGameItems] );
			}
		}
		
	}
	
	public virtual void FailActionItem()
	{
		bSuccess = false;
	
		cutscene_Hit[ index_CurrentGameItems ].SetActive( false );
	}
	
	public virtual void IdleCheckItems()
	{
		float dx;
		float dy;
		Vector3 pos;
		
		int i = 0;
		
		foreach( var img_Item in CheckItems )
		{
			if( img_Item != null )
			{
				// The target is the current position plus a sine/cosine wobble of the item's
				// amplitude; Slerp covers a fraction deltaTime times trail speed of the way, e.g.
				// 0.02 s at speed 5 moves a tenth of the offset.
				dx = Mathf.Sin( m_fWaveXTime[i] ) * m_fWaveLevel[i];
				dy = Mathf.Cos( m_fWaveYTime[i] ) * m_fWaveLevel[i];
			
				pos = img_Item.transform.position + new Vector3( dx, dy, 0 );
			
				img_Item.transform.position = Vector3.Slerp(
											 img_Item.transform.position,
											 pos,
											 Time.deltaTime * m_fTrailSpeed[ i ]
											 );
		
				m_fWaveXTime[i] = m_fWaveXTime[i] + Time.deltaTime * m_fWaveXSpeed[i];
				m_fWaveYTime[i] = m_fWaveYTime[i] + Time.deltaTime * m_fWaveYSpeed[i];
			}
			
			i += 1;
		
		}
	}
	
	
	public virtual void Main()
	{
	}
	
}
