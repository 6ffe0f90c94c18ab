/*
 * Dresses an existing object named npc_daisy_dress. It copies tmpDress's transform onto it and
 * turns on the lace and dress variants whose indices are saved in PlayerPrefs, with 0 when no key
 * exists. Any object named selectedDeco is cloned under daisyBip. Finally the found dress object
 * is moved to y -1000. If no such object is found, nothing changes.
 */
using UnityEngine;

public class SetupDaisyDress_210C3 : MonoBehaviour {
	public GameObject tmpDress;		
	public	GameObject[]	dressObject;
	public	GameObject[]	laceObject;	
	public	Transform	daisyBip;
	private	GameObject	daisyDress = null;
	
	// Use this for initialization
	void Start () {
		SetDress();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetDress(){
		daisyDress = GameObject.Find("npc_daisy_dress");
		if(daisyDress){
			daisyDress.transform.position = tmpDress.transform.position;
			daisyDress.transform.localScale = tmpDress.transform.localScale;
			daisyDress.transform.localRotation = tmpDress.transform.localRotation;
			
			//Lace
			if(PlayerPrefs.HasKey("lace_210C3")){
				// The saved int is used directly as an index, so it must be within laceObject's
				// range; the same holds for dress_210C3 and dressObject.
				laceObject[PlayerPrefs.GetInt("lace_210C3")].SetActive(true);
			}else{
				laceObject[0].SetActive(true);
			};
			
			//Dress
			if(PlayerPrefs.HasKey("dress_210C3")){
				dressObject[PlayerPrefs.GetInt("dress_210C3")].SetActive(true);
			}else{
				dressObject[0].SetActive(true);
			};
			
			//Decoration
			GameObject selectedDeco;
			selectedDeco = GameObject.Find("selectedDeco");
			
			if(selectedDeco){
				//Instantiate
				GameObject daisyMesh;
				// The clone keeps selectedDeco's world position and rotation before it is
				// reparented.
				daisyMesh = (GameObject)Instantiate(selectedDeco.gameObject, selectedDeco.gameObject.transform.position, selectedDeco.gameObject.transform.rotation);
				daisyMesh.transform.parent = daisyBip.transform;
				// Scale is set relative to daisyBip after reparenting.
				daisyMesh.transform.localScale = new Vector3(1.05f,1.05f,1.05f);
			}
			
			int zPosition = -1000;
			Vector3	tmpPos = daisyDress.transform.position;
			// The value named zPosition is written to y, moving the found dress object far down
			// the y axis.
			tmpPos.y = zPosition;
			daisyDress.transform.position = tmpPos;			
		}		
	}
	
	public void DestroyDaisyDress(){		
		GameObject tmpObj = null;
		// Destroys the dress object's parent, so it needs SetDress to have found the object and
		// the object to have a parent.
		tmpObj = daisyDress.transform.parent.gameObject;
		Destroy(tmpObj);
	}
}
