/*
 * A test harness for the segment-crossing check. HitObject starts a drag and ActionObject ends it.
 * While dragging, OnDress colors the dragged object each frame: red counts as inside the area
 * bounded by line01, line02 and center, blue as outside. While not dragging, a ray is cast from
 * the camera through drag's position and the hit is logged.
 */
using UnityEngine;

public class TEST_crossing_210C3 : MonoBehaviour {
	
	public	Touch_Controller_Multi	touchController;
	public	Camera	targetCamera;
	public	Transform[]		line01;
	public	Transform[]		line02;
	public	Transform			center;	
	public	Transform			drag;
	bool	isDrag = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isDrag){
			OnDress();
		}else{
			// Uses the inspector-set drag until the first HitObject replaces it.
			RayCast_process(drag);
		}
	}
	
	public void HitObject(Transform t){
		// A new hit is ignored until ActionObject ends the current drag.
		if(!isDrag){
			drag = t;
			isDrag = true;
		}
	}
	
	public void ActionObject(Transform t){
		isDrag = false;
	}
	
	public void OnDress(){		
		// The y test passes only when line01[0] lies below line01[1], and the x test only when it
		// lies to the left. For example, with line01 at (0,0)-(2,1), a drag at (1,0.5) turns red
		// here.
		if(line01[0].position.y < drag.position.y && line01[1].position.y > drag.position.y){
			if(line01[0].position.x < drag.position.x && line01[1].position.x > drag.position.x){
				drag.renderer.material.color = Color.red;
			}else{
				bool intersect = false;
				Vector2 AP1	= new Vector2(line01[0].position.x, line01[0].position.y);
				Vector2 AP2	= new Vector2(line01[1].position.x,line01[1].position.y);
				
				Vector2 BP1	= new Vector2(drag.position.x, drag.position.y);
				Vector2 BP2	= new Vector2(center.position.x, center.position.y);
				
				// GetIntersectPoint returns true when there is no crossing. Crossing line01 gives
				// blue; otherwise, crossing line02 gives blue and no crossing gives red.
				intersect = GetIntersectPoint(AP1, AP2, BP1, BP2);
				
				if(!intersect){
					drag.renderer.material.color = Color.blue;
					return;
				}
				
				AP1	= new Vector2(line02[0].position.x,line02[0].position.y);
				AP2	= new Vector2(line02[1].position.x,line02[1].position.y);
				
				intersect = GetIntersectPoint(AP1, AP2, BP1, BP2);
				
				if(intersect)		drag.renderer.material.color = Color.red;
				else				drag.renderer.material.color = Color.blue;
			}
		}else{
			drag.renderer.material.color = Color.blue;
		}
	}
	
	/// <summary>
	/// Same segment test as in IntersectPoint_215C1: it returns false only when the two segments
	/// properly cross.
	/// </summary>
	public bool GetIntersectPoint(Vector2 AP1, Vector2 AP2, Vector2 BP1, Vector2 BP2)
	{
		double	r, s ;
		
		double	d = (BP2.y - BP1.y)*(AP2.x-AP1.x) - (BP2.x - BP1.x)*(AP2.y-AP1.y);
		
		if(d==0){
			return true;
		}
		
		double	r1 = (BP2.x - BP1.x)*(AP1.y-BP1.y) - (BP2.y - BP1.y)*(AP1.x-BP1.x);
		double	s1 = (AP2.x - AP1.x)*(AP1.y-BP1.y) - (AP2.y-AP1.y)*(AP1.x-BP1.x);		
		r = r1/d;
		s = s1/d;
		
		if( r< 0 || r>1 || s<0 || s> 1 || (r1==0 && s1 == 0)){
			return true;
		}
		
		return false;
	}
	
	public void RayCast_process(Transform t){
		RaycastHit	hit		= new RaycastHit();
		Ray			ray;		
		// Converting the world position to screen space and back gives a ray from the camera
		// through t.
		ray = targetCamera.ScreenPointToRay(targetCamera.WorldToScreenPoint(t.position));
		
		Debug.DrawRay(ray.origin, ray.direction * 10, Color.green);
		// The ray reaches 50 units, while the debug line shows only 10.
		if(Physics.Raycast(ray,out hit, 50)){
			if(hit.collider != null){
				Debug.Log("===== " + hit.transform.gameObject.name);
			}else{
				Debug.Log("===== Not Collider =====");
			}
		}
	}
}
