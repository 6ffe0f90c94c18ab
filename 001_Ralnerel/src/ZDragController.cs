/*
 * Base touch controller. Each frame it calls the update hook. On a press it raycasts up to 500
 * units and passes hits on objects tagged "TouchAble" to touchBegan, dragging them if
 * DragModeEnable is set. On release, touchRelease gets the stored target and emptyRelease always
 * runs. Subclasses override the empty virtual hooks.
 */
using UnityEngine;
using System.Collections;

public class ZDragController : MonoBehaviour
{
	public float speed = 10;
	public bool xAxis = true;
	public bool zAxis = false;
	
	Plane objPlane;
	Transform objTran;
	public Camera cam;
	RaycastHit hit;
	float distance;
	public GameObject curTarget;

	public ControllerType selectedType;

	public bool DragModeEnable = false;
	
	void Start()
	{
		if (camera != null)
		{
			cam = camera;
		}
		else
		{
			cam = Camera.main;
		}
	}
	
	public virtual void touchBegan(GameObject beganTarget) {

	}

	public virtual void touchRelease(GameObject releaseTarget) {
		
	}

	public virtual void Drag() {
		
	}

	public virtual void emptyBegan() {
	}

	public virtual void emptyRelease() {
	}

	public virtual void update() {
	}

	void Update()
	{
		update();
		if (Input.GetMouseButtonDown(0))
		{

			if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 500))
			{
				curTarget = hit.transform.gameObject;
				
				if(curTarget==null) {
					emptyBegan();
					return;
				}

				// An untagged hit clears curTarget, so it is not passed
				// to touchRelease on mouse up.
				if(!curTarget.tag.Equals("TouchAble")) {
					curTarget = null;
					return;
				}

				touchBegan(curTarget);

				if(DragModeEnable) {
					StartCoroutine("DragObject");
				}
			}
			else
			{
				emptyBegan();
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			if(curTarget!=null) {
				touchRelease(curTarget);
				curTarget = null;
			}

			emptyRelease();
		}
	}
	
	IEnumerator DragObject()
	{
		objTran = hit.transform;
		objPlane = new Plane(Vector3.up, objTran.position);	

		while (Input.GetMouseButton(0))
		{

			Drag ();

			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			
			objPlane.Raycast(ray, out distance);
			Vector3 newPos = (ray.GetPoint(distance));

			if (!xAxis)
				newPos.x = objTran.position.x;
			if (!zAxis)
				newPos.z = objTran.position.z;

			// Each frame Lerp closes a fraction speed*deltaTime of the gap, for example 10 × 0.016
			// ≈ 0.16 at 60 fps, so the object trails the pointer smoothly.
			objTran.position = Vector3.Lerp(objTran.position,new Vector3(newPos.x,newPos.y,newPos.z),speed * Time.deltaTime);




		yield return 0;



		}
		
		
	}
	
	GameObject GetTouchObject()  {
		RaycastHit tempHit;
		GameObject tmpObject = null;
		Ray mRay = cam.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(mRay.origin, mRay.direction * 10, out tempHit) )
		{
			tmpObject =  tempHit.collider.gameObject;
		}
		return tmpObject;
	}

	public enum ControllerType{
		Drag,
		ZDrag,
		TouchSelect
	}
}
