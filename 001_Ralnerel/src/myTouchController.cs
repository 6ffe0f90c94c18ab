/*
 * Base touch controller for games that override its hooks. While touchEnable is set, a press
 * raycasts from cam and hands the hit object to touchBegan. With DragModeEnable the object then
 * follows the pointer on the horizontal plane through its position; isBlockDragLeft and
 * isBlockDragRight hold it against moving that way, isDirection tells the last drag direction
 * (1 left, 2 right, 3 up, 4 down, 0 none) and drag runs every moved frame. On release,
 * dragAndDropAction gets the object found under the dragged one, and touchRelease the touched
 * object. update runs every frame before input.
 */
using UnityEngine;
using System.Collections;

public class myTouchController : MonoBehaviour
{
	public Camera cam;
	public bool touchEnable = true;
	public bool DragModeEnable = false;
	public float raycastDistance = 500f;

	public GameObject touchTarget;

	public bool isBlockDragLeft = false;
	public bool isBlockDragRight = false;
	public int isDirection = 0;

	Plane dragPlane;
	Vector3 dragOffset;
	Vector3 oldScreenPos;

	void Start()
	{
		if(cam == null)
			cam = Camera.main;
	}

	public virtual void touchBegan(GameObject touchTarget) {
	}

	public virtual void drag(GameObject dragTarget) {
	}

	public virtual void dragAndDropAction(GameObject selectedTarget) {
	}

	public virtual void touchRelease(GameObject touchTarget) {
	}

	public virtual void update() {
	}

	void Update()
	{
		update();

		if(Time.timeScale == 0 || cam == null)
			return;

		if(Input.GetMouseButtonDown(0))
		{
			if(!touchEnable)
				return;

			RaycastHit hit;
			if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, raycastDistance))
			{
				touchTarget = hit.transform.gameObject;
				isDirection = 0;
				oldScreenPos = Input.mousePosition;

				dragPlane = new Plane(Vector3.up, touchTarget.transform.position);
				dragOffset = touchTarget.transform.position - GetPlanePoint(Input.mousePosition);

				touchBegan(touchTarget);
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(touchTarget != null && touchEnable && DragModeEnable)
				DragTarget();
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(touchTarget == null)
				return;

			GameObject releaseTarget = touchTarget;

			if(DragModeEnable)
				dragAndDropAction(GetDropTarget(releaseTarget));

			touchRelease(releaseTarget);
			touchTarget = null;
			isDirection = 0;
		}
	}

	void DragTarget()
	{
		Vector3 screenPos = Input.mousePosition;
		Vector3 delta = screenPos - oldScreenPos;
		if(delta.sqrMagnitude <= 0f)
			return;

		if(Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
			isDirection = delta.x < 0 ? 1 : 2;
		else
			isDirection = delta.y > 0 ? 3 : 4;
		oldScreenPos = screenPos;

		Transform target = touchTarget.transform;
		Vector3 newPos = GetPlanePoint(screenPos) + dragOffset;
		newPos.y = target.position.y;

		if(isBlockDragLeft && newPos.x < target.position.x)
			newPos.x = target.position.x;
		if(isBlockDragRight && newPos.x > target.position.x)
			newPos.x = target.position.x;

		target.position = newPos;

		drag(touchTarget);
	}

	Vector3 GetPlanePoint(Vector3 screenPos)
	{
		Ray ray = cam.ScreenPointToRay(screenPos);
		float distance;
		dragPlane.Raycast(ray, out distance);
		return ray.GetPoint(distance);
	}

	// The nearest hit under the pointer that is neither the dragged object nor part of it.
	GameObject GetDropTarget(GameObject dragged)
	{
		RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), raycastDistance);
		GameObject result = null;
		float nearest = float.MaxValue;

		for(int i = 0; i < hits.Length; i++)
		{
			Transform t = hits[i].transform;
			if(t == dragged.transform || t.IsChildOf(dragged.transform))
				continue;

			if(hits[i].distance < nearest)
			{
				nearest = hits[i].distance;
				result = t.gameObject;
			}
		}
		return result;
	}
}
