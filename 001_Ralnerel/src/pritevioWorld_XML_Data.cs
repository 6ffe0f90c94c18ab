/*
 * Builds list items from the episode XML. LocalReader adds one item for every entry. CreateItem
 * adds only the entries whose myID matches, then lays out the grid. Each item is a copy of the
 * ItemList template, placed under ItemListParent, and its first child UILabel is set to the
 * episode name. The title label changes only if SaveCurrentLocationName was called before
 * CreateItem.
 */
using UnityEngine;
using System.Collections.Generic;

 public class pritevioWorld_XML_Data : MonoBehaviour 
{
	public GameObject ItemList;
	public GameObject ItemListParent;
	
	public GameObject titleLabel;

	//multi language
	private string currentLocationName;
	private string filename = "Assets/Resources/PritevioWorldData/PritevioWorldXmlData.xml";
	
	void Start () 
	{
	}
	

	
	void SetIcon()
	{
	}
	
	
	void LocalReader()
	{
		List<MyObject> xmlLoadList = XmlParser.Read<MyObject>("PritevioWorldData/PritevioWorldXmlData", false, false);
		foreach (MyObject p in xmlLoadList)
		{
			GameObject newInst = Instantiate(ItemList, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newInst.SetActive(true);
			newInst.transform.parent = ItemListParent.transform;
			// Setting parent keeps the world position, so z is reset to 0 in local space while x
			// and y stay where instantiation put them.
			newInst.transform.localPosition = new Vector3(newInst.transform.localPosition.x, newInst.transform.localPosition.y, 0);
			// The scale is set after parenting, so 1.5 is relative to ItemListParent.
			newInst.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			newInst.GetComponentInChildren<UILabel>().text = p.epName.ToString();
		}
	}
	void SaveCurrentLocationName(string s)
	{
		currentLocationName = s;
	}
	void CreateItem(int id)
	{
		List<MyObject> xmlLoadList = XmlParser.Read<MyObject>("PritevioWorldData/PritevioWorldXmlData", false, false);
		foreach (MyObject p in xmlLoadList)
		{
			// If several entries share the ID, each one gets its own item and sets the title
			// again.
			if(p.myID == id)
			{
				GameObject newInst = Instantiate(ItemList, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				newInst.SetActive(true);
				newInst.transform.parent = ItemListParent.transform;
				newInst.transform.localPosition = new Vector3(newInst.transform.localPosition.x, newInst.transform.localPosition.y, 0);
				newInst.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				newInst.GetComponentInChildren<UILabel>().text = p.epName.ToString();
				//multilanuage
				if(currentLocationName != null)
				{
					titleLabel.GetComponent<UILabel>().text = currentLocationName.ToString();	
				}
			}
		}
		
		// GetComponentInChildren also checks ItemListParent itself, so the first UIGrid found
		// there or below is repositioned.
		ItemListParent.GetComponentInChildren<UIGrid>().Reposition();			
	}
}
