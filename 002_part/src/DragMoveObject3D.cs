/*
 * Places obj_Target where the pointer touches obj_Collider. A ray from the camera under the first
 * touch or the held left mouse button is cast up to 100 units. On a hit, the texture coordinate is
 * scaled to a 7 by 4 area and added to OrignPos. A single flag gates Update. ActionStart clears it
 * and restarts TimeCheck, which sets it again after delayTime, and SetDragStart and SetDragStop
 * set it directly.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class DragMoveObject3D : MonoBehaviour
{
	public GameObject obj_Target;
	public GameObject obj_Collider;
	public GameObject guide_Item;

	public GameObject[] obj_Colliders2;

	public Camera cam;
	public float delayTime = 0f;

	private bool bDragStart = false;
	private bool bActionStart = false;
	private Ray ray;
	private RaycastHit hit;
	private bool canMove = true;

	private Vector3 OrignPos;
	private Vector2 move;

	public void Awake()
	{
		if (obj_Collider != null)
		{
			OrignPos = obj_Collider.transform.position;

			OrignPos.x = OrignPos.x - 3.5f;
			OrignPos.y = OrignPos.y - 2.0f;
		}
	}


	public void ActionStart()
	{
		// Clearing the flags first keeps dragging off for the whole delay, even if it was on
		// before.
		bDragStart = false;
		bActionStart = false;

		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	public void ActionPlay()
	{
		bDragStart = true;
	}

	public IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}


	public void Update()
	{
		if (bDragStart == false)
			return;

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if (Physics.Raycast(ray, out hit, 100))
					{
						if (Time.timeScale == 0)
							return;
						if (hit.transform.gameObject == obj_Collider)
						{
							// The guide disappears on the first hit on the collider.
							guide_Item.SetActive(false);

							move = hit.textureCoord;
							move.x = move.x * 7;
							move.y = move.y * 4;

							Vector3 targetPos = obj_Target.transform.position;
							// Only x and y are written and z is kept, so the target moves in a
							// plane; a coordinate of (1, 0) puts it 3.5 right of and 2 below the
							// collider's position.
							targetPos.x = OrignPos.x + move.x;
							obj_Target.transform.position = targetPos;
							targetPos = obj_Target.transform.position;
							targetPos.y = OrignPos.y + move.y;
							obj_Target.transform.position = targetPos;
						}
					}
				}

				if (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
					canMove = false;
			}
		}
		else
		{
			if (Input.GetKey("mouse 0"))
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(ray, out hit, 100))
				{
					if (Time.timeScale == 0)
						return;
					if (hit.transform.gameObject == obj_Collider)
					{
						guide_Item.SetActive(false);

						move = hit.textureCoord;
						move.x = move.x * 7;
						move.y = move.y * 4;

						Vector3 targetPos = obj_Target.transform.position;
						targetPos.x = OrignPos.x + move.x;
						obj_Target.transform.position = targetPos;
						targetPos = obj_Target.transform.position;
						targetPos.y = OrignPos.y + move.y;
						obj_Target.transform.position = targetPos;
					}
				}
			}
		}
	}

	public void SetDragStop()
	{
		bDragStart = false;
	}

	public void SetDragStart()
	{
		bDragStart = true;
	}


	public void Main()
	{
	}
}
