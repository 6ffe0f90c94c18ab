/*
 * On start, reads the four stored choices from the shared info box and turns on one matching
 * variant object for each.
 */
using UnityEngine;

[System.Serializable]
public class s203C2_setting_box : MonoBehaviour {
	
	
	s203C2_info_box info;
	
	int[] box_index;
	
	
	public GameObject[] square_string;
	public GameObject[] square_ribon;
	public GameObject[] triangle_string;
	public GameObject[] triangle_ribon;
	
	// Use this for initialization
	public virtual void Start () {
	
		info = s203C2_info_box.GetInstance();
		
		box_index = info.GetBoxInfo();
		
		// The entry order is fixed: triangle string, triangle ribbon, square string, square
		// ribbon. Entries never set are 0 and show the first variant.
		triangle_string[box_index[0]].SetActive(true);
		triangle_ribon[box_index[1]].SetActive(true);
		square_string[box_index[2]].SetActive(true);
		square_ribon[box_index[3]].SetActive(true);
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
