/*
 * Tests whether a position lies inside the outline formed by the point transforms, using only x
 * and y. The position counts as inside when the segment from it to center crosses no outline edge.
 * The edges wrap from the last point back to the first. GameController calls this for drag
 * feedback and drop checks.
 */
using UnityEngine;

public class IntersectPoint_215C1 : MonoBehaviour {
	public		Transform[]		point;
	public		Transform		center;
	public		GameObject		guideLine;
	
	public		GameController_215C1	gameController;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public bool ProcessIntersectPoint(Vector3 targetObject){
		bool isIntersect = true;
		bool next = true;
		int	nowPoint = 0;
		while(next){					
			Vector2 AP1	= new Vector2(point[nowPoint].position.x, point[nowPoint].position.y);
			
			// On the last point, nowPoint becomes -1 so AP2 is point[0], closing the outline; for
			// four points the edges are 0-1, 1-2, 2-3, 3-0.
			if(nowPoint + 1 >= point.Length){
				nowPoint = -1;
				next = false;
			}
			
			Vector2 AP2	= new Vector2(point[nowPoint + 1].position.x,point[nowPoint + 1].position.y);
			
			Vector2 BP1	= new Vector2(targetObject.x , targetObject.y);
			Vector2 BP2	= new Vector2(center.position.x, center.position.y);
			
			if(!GetIntersectPoint(AP1, AP2, BP1, BP2)){
				return false;
			}
			nowPoint++;
		}
		return isIntersect;
	}
	
	/// <summary>
	/// Returns true when the segments do not cross, that is when they are parallel or either
	/// parameter falls outside 0 to 1. For A (0,0)-(2,0) and B (1,-1)-(1,1): d = 4, r1 = 2 and s1 =
	/// 2, so r = s = 0.5 and the result is false.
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
	
	public void TwinkleStart(){
		guideLine.SendMessage("TwinkleStart");
	}
	
	public void TwinkleStop(){
		guideLine.SendMessage("TwinkleStop");
	}
}
