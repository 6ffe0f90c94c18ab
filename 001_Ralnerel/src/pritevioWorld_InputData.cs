/*
 * Each time the object is enabled, writes one entry built from id and episodeName to the XML file
 * and then deactivates itself. If episodeName is null, nothing is written, but the object still
 * turns off.
 */
using UnityEngine;
using System.Collections.Generic;

 public class pritevioWorld_InputData : MonoBehaviour
{
	public string episodeName;
	/// <summary>
	/// Written as an int through the cast, so BennyHome is stored as 0.
	/// </summary>
	public enum dw_ID  {BennyHome=0, BootsHome=1, PritevioHome=2,};
	public dw_ID id;
	private string filename = "Assets/Resources/PritevioWorldData/PritevioWorldXmlData.xml";
	
	void Start () 
	{

	}
	
	void Update () 
	{
	
	}
	
	void OnEnable () 
	{
		Writing();
	}
		
	void Writing()
	{
		if(episodeName != null)
		{
			List<MyObject> xmlList = new List<MyObject> ();
			xmlList.Add (new MyObject((int)id, episodeName.ToString()));
			XmlParser.Write<MyObject> (xmlList,filename, false, true, false);
			
		}
		
		this.gameObject.SetActive(false);
	}
	
}
