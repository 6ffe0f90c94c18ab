/*
 * Loads sequence levels from one fixed bundled asset, each with a level_id and its steps, and
 * answers lookups by level number or episode id. GetRecommendData walks enabled sequences in order
 * to pick the next unplayed episode after the last one played. Parsing must run first, because the
 * bundle array is null until then and every other method reads it.
 */
using UnityEngine;
using System.Xml;
using System;

public class SequenceDataController 
{
	private SequenceData[] sequenceDataBundle;
	
	public SequenceDataController () {}	
	
	public TextAsset GetTextAsset()
	{
		// Always the same asset name, with no language fallback.
		return Pritevio.Obbevo.Resource.GetTextAsset("sequence_obbevo_kr");
	}
	
	public int GetSequenceDataCount()
	{
		return sequenceDataBundle.Length;
	}
	
	public SequenceData[] GetSequenceDataBundle()
	{		
		// Only an empty bundle is swapped for a new empty array; otherwise callers get the
		// internal array itself.
		if(sequenceDataBundle.Length == 0)
		{
			SequenceData[] tmpdataBundle = new SequenceData[0];
			return tmpdataBundle;
		}		
		
		return sequenceDataBundle;
	}
	
	/// <summary>
	/// level is 1-based, so level 1 is index 0. Zero, negative or too-large values throw
	/// IndexOutOfRangeException.
	/// </summary>
	public SequenceData GetSequence(int level)
	{
		return sequenceDataBundle[level-1];
	}
	
	/// <summary>
	/// The inner check does not depend on stepL, so a sequence is checked only if it has at least
	/// one step. Returns the parsed level_id of the first sequence containing the episode, or 0 if
	/// none does.
	/// </summary>
	public int GetStepLevelAtEpisodeId(string epId)
	{
		for(int sequenceL=0; sequenceL<sequenceDataBundle.Length; sequenceL++)
		{
			for(int stepL=0; stepL<sequenceDataBundle[sequenceL].GetStepDataBundle().Length; stepL++)
			{
				if(sequenceDataBundle[sequenceL].ContainsEpisode(epId))
				{
					return int.Parse(sequenceDataBundle[sequenceL].level_id);
				}
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Returns the first non-empty step id found, scanning sequences in order, or null when the
	/// episode appears nowhere.
	/// </summary>
	public string GetStepIdAtEpisodeId(string epId)
	{
		for(int sequenceLevel=0; sequenceLevel<sequenceDataBundle.Length; sequenceLevel++)
		{
			for(int stepLength=0; stepLength<sequenceDataBundle[sequenceLevel].GetStepDataBundle().Length; stepLength++)
			{
				string returnStepId = sequenceDataBundle[sequenceLevel].GetStepIdAtEpisodeId(epId);
				if(!string.IsNullOrEmpty(returnStepId))
				{
					return returnStepId;
				}
			}
		}
		
		return null;
	}
	
	public void Parsing ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (GetTextAsset().text.Trim ());
		
		XmlNodeList xmlLevelNodeList = xmlDoc.SelectNodes ("root/sequence");
		// The array is rebuilt on each call, with one slot per sequence element in document order.
		sequenceDataBundle = new SequenceData[xmlLevelNodeList.Count];
		
		for(int i=0; i<xmlLevelNodeList.Count; i++)
		{
			XmlNode node = xmlLevelNodeList[i];
			
			SequenceData sequenceData;
			sequenceData = new SequenceData();
			
			// Each sequence element must have a level_id attribute, or this line throws.
			sequenceData.level_id = node.Attributes.GetNamedItem ("level_id").Value;
			sequenceData.ParsingStepXML(node.SelectNodes("step"));  	
			
			sequenceDataBundle[ i ] = sequenceData;			
		}
	}
	
	/// <summary>
	/// Scans enabled sequences in order with a lock. The lock opens at the step holding the last
	/// played episode, at that episode itself, or at once when there is none. The first
	/// not-in-progress episode after that point is recommended. If none is found but an in-progress
	/// episode was seen after opening, a second scan starts from the beginning with the lock
	/// already open, so the search wraps. Example: steps [e1,e2],[e3,e4], last played e3, only e1
	/// not in progress: pass one skips e1 while locked, pass two returns e1.
	/// </summary>
	public RecommendData GetRecommendData(RecommendData recommendData)
	{
		SequenceData[] mySequenceBundle = GetSequenceDataBundle();
		
		string lastPlayEpIdPassKey = recommendData.lastPlayEpId;
		string lastplayEpPassKey = GetStepIdAtEpisodeId(lastPlayEpIdPassKey);
		
		bool lockValue = true;
		bool recommendImpossibleCheck = true;
		
		for(int level = 0; level < mySequenceBundle.Length; level ++)
		{
			// 다음 검색 조건 결정

			SequenceData sequenceDatalevel = mySequenceBundle[ level ];

			int sequenceInt;
			// A non-numeric level_id leaves sequenceInt at 0, which is what gets checked for
			// service enablement.
			bool isSequenceInt = Int32.TryParse(sequenceDatalevel.level_id, out sequenceInt);
			
			if(!OBBEVOServiceClient.IsServiceEnableContent(sequenceInt)) {
				Debug.Log("#############" + " sequenceDatalevel.level_id : " + sequenceDatalevel.level_id);
				continue;
			}
			SequenceStepData[] mySequenceDataStepBundle = mySequenceBundle[level].GetStepDataBundle();

			for(int eLength = 0; eLength < mySequenceDataStepBundle.Length; eLength ++)
			{
				// Matching the step id opens the lock before the step's episodes are scanned, so
				// episodes earlier in that same step also qualify.
				if(mySequenceDataStepBundle[ eLength ].id == lastplayEpPassKey)
				{
					lockValue = false;
				}
				
				SequenceEpisodeData[] mySequenceEpisodeData = mySequenceDataStepBundle[ eLength ].GetSequenceEpisodeDataBundle();
				
				for(int e=0; e<mySequenceEpisodeData.Length; e++)
				{
					if(!string.IsNullOrEmpty(lastPlayEpIdPassKey))
					{
						if(mySequenceEpisodeData[ e ].episode_id == lastPlayEpIdPassKey)
						{
							Debug.Log("mySequenceEpisodeData[e].episode_id == lastPlayEpIdPassKey : " + lastPlayEpIdPassKey);
							lockValue = false;
						}
					}
					else
					{
						lockValue = false;	//최초 시작의 경우 lastPlayEpIdPassKey 가 null이면서 lockValue false가 되어버립니다. ㅡㅡ;
					}
					
					if(mySequenceEpisodeData[ e ].isProgress == false)
					{
						if(!lockValue)
						{
							recommendData.recommendEpId = mySequenceEpisodeData[ e ].episode_id;
							return recommendData;	// 나온다 one
						}						
					}
					else
					{
						
						if(!lockValue)
							recommendImpossibleCheck = false;	// 마지막 특정 에피소드일때 true
					}
				}
			}
		}
		
		// Set to false only after the lock opened; lockValue is never reset, so the second scan is
		// unlocked from its first episode.
		if(!recommendImpossibleCheck)
		{
			for(int level = 0; level < mySequenceBundle.Length; level ++)
			{
				Debug.Log(" i Error: " + level);
				
				SequenceData sequenceDatalevel = mySequenceBundle[ level ];

				int sequenceInt;
				bool isSequenceInt = Int32.TryParse(sequenceDatalevel.level_id, out sequenceInt);
				
				if(!OBBEVOServiceClient.IsServiceEnableContent(sequenceInt)) {
					Debug.Log("#############" + " sequenceDatalevel.level_id : " + sequenceDatalevel.level_id);
					continue;
				}

				SequenceStepData[] mySequenceDataStepBundle = mySequenceBundle[level].GetStepDataBundle();
				
				for(int eLength = 0; eLength < mySequenceDataStepBundle.Length; eLength ++)
				{
					if(mySequenceDataStepBundle[ eLength ].id == lastplayEpPassKey)
					{
						lockValue = false;
					}
					
					SequenceEpisodeData[] mySequenceEpisodeData = mySequenceDataStepBundle[ eLength ].GetSequenceEpisodeDataBundle();
					
					for(int e=0; e<mySequenceEpisodeData.Length; e++)
					{
						Debug.Log ( mySequenceEpisodeData[e].episode_id );
						if(!string.IsNullOrEmpty(lastPlayEpIdPassKey))
						{
							if(mySequenceEpisodeData[ e ].episode_id == lastPlayEpIdPassKey)
							{
								Debug.Log("mySequenceEpisodeData[e].episode_id == lastPlayEpIdPassKey : " + lastPlayEpIdPassKey);
								lockValue = false;
							}
						}
						else
						{
							PDebug.Log("lastPlayEpid Not,, string.IsNullOrEmpty");
							lockValue = false;	//최초 시작의 경우 lastPlayEpIdPassKey 가 null이면서 lockValue false가 되어버립니다. ㅡㅡ;
						}
						
						if(mySequenceEpisodeData[ e ].isProgress == false)
						{
							if(!lockValue)
							{
								Debug.Log( "lockValue : " + lockValue + "    , On checking recommend" );
								recommendData.recommendEpId = mySequenceEpisodeData[ e ].episode_id;
								return recommendData;	// 나온다 one
							}
							Debug.Log( "lockValue : " + lockValue + "    , pass checking recommend" );

						}
						else
						{
							
							if(!lockValue)
								recommendImpossibleCheck = false;	// 마지막 특정 에피소드일때 true
						}
					}
				}
			}
		}
		
		Debug.Log( "All Pass!!" );
		
		// fall through
		recommendData.recommendType = RecommendType.episodeAllPass;

		return recommendData;
	}
}
