/*
 * Handles a mouse release by casting a ray up to 100 units from the assigned camera. If the ray
 * hits this component's checkItem, the item is marked as picked: any earlier marker is removed, a
 * fresh copy of the arrow prefab is placed at particlePoint, the touch sound plays and the index
 * goes to Controller_classify_game. The controller keeps that index until a box is picked through
 * Check_success_box_S202_C1.
 */
using UnityEngine;

public class Check_item_S202_C1 : MonoBehaviour {

	public Controller_classify_game minigameMgr;
	public int index = 0;
	public GameObject checkItem;

	public Camera cam;
	public GameObject arrow;
	public GameObject particleParent;
	public GameObject particlePoint;
	
	public AudioSource touchSound;

	private string bennyItem = "Object_benny";
	private string trash = "Object_trash";
	
	private Ray ray;
	private RaycastHit hit;
	private GameObject particleClone;



	
	void Start () {
	
	}
	
	void Update () {
		if (Input.GetMouseButtonUp (0)) {
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 100)){
				Debug.Log("test111111 S202 C1 game : " + hit.transform.gameObject.name);
				// Clicks during a pause (timeScale 0) are dropped, but only after the raycast and
				// log have run.
				if(Time.timeScale == 0) return;
				CheckProcess(hit);
			}
		}
	}
	
	public void CheckProcess (RaycastHit hit) {
		Debug.Log("test222222 S202 C1 game : " + hit.transform.gameObject.name);
		if (hit.transform.gameObject == checkItem) {
			Debug.Log("test333333 S202 C1 game : " + hit.transform.gameObject.name);
			
			// RemoveParticle looks the old marker up by the name "Particle(Clone)", so it only
			// clears an earlier arrow whose instance carries that name.
			RemoveParticle();
			
			Quaternion rotation = Quaternion.identity;
			particleClone = (GameObject) Instantiate(arrow, particlePoint.transform.position, rotation);
			// Only the Y angle is forced to a fixed value; X and Z stay at 0 from the identity
			// rotation passed to Instantiate.
			particleClone.transform.eulerAngles = new Vector3(
				particleClone.transform.eulerAngles.x, 
				335.2708f, 
				particleClone.transform.eulerAngles.z);
			particleClone.transform.parent = particleParent.transform;
			
			touchSound.Play();
			
			// The controller ignores this until its GameStart has run.
			minigameMgr.SetSelectItemIndex(index);
		}
	}
	
	void RemoveParticle() {
		GameObject _tempVariable = GameObject.Find("Particle(Clone)");
		if(_tempVariable != null)
			Destroy(_tempVariable);
	}
}
