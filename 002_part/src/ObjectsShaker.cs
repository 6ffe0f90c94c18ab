/*
 * Swings a set of objects back and forth about their Y axis in timed rounds. The TimeCheck
 * coroutine runs the cycle: wait, show the dialog object while any collider is still active, wait
 * actionTime, then call UpdateMotion every speed seconds until a round ends and the delay phase
 * begins again. Flags shared between the coroutine and UpdateMotion switch between these phases.
 * SetActionEnable toggles the whole cycle off and back on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectsShaker : MonoBehaviour
{
	public GameObject[] obj_Target;
	public Collider[] obj_Collider;
	public GameObject obj_Dialog_Action;
	public float speed = 0.5f;
    public float rotation;
	public float startDelayTime = 0;
	public float delayTime = 2;
	public float actionTime = 3.0f;
	public int totalCount = 10;
	bool bSpeedCheck = true;
	bool bEndAction = false;
	bool bStartAction = true;
	bool bDelayTime = true;
	bool bActionEnable = true;
	int count = 0;
	int animationCount = 0;
	
	// Use this for initialization
	public virtual new void Start()
	{
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
		// Doubling gives an even number of swings per round, so that the round ends back where it
		// started. For example, totalCount 10 becomes 20. The first step turns by -r, and later
		// steps alternate +2r and -2r, so the net turn is -r after even steps. At count 20 the
		// extra +r cancels it to zero.
		totalCount = totalCount*2;
	}
	
	public virtual new void UpdateMotion()
	{
		// Swinging runs only between the speed wait and the end of a round, never during the delay
		// phase.
		if( bSpeedCheck == false || bDelayTime == true )
			return;
		
		int index = 0;
		for( ; index < obj_Target.Length ; index++ ){
			// From the second round on, a target whose paired collider object is inactive is left
			// still. This pairing requires obj_Collider to be at least as long as obj_Target.
			if( animationCount > 0 && obj_Collider[index].gameObject.active == false ){
				continue;
			}
			if( count == 0 ){
                obj_Target[index].transform.Rotate(0, -rotation, 0);   
			}
			else{
                if( count % 2 == 0)
                {
                    obj_Target[index].transform.Rotate(0, -rotation*2, 0);  
				}
				else
				{
                    obj_Target[index].transform.Rotate(0, rotation*2, 0);
				}
			}
			
			if( count >= totalCount ){
                obj_Target[index].transform.Rotate(0, rotation, 0);
			}
		}
		
		if( count >= totalCount ){
			// Set to -1 so that the increment below restarts the next round at 0. It also switches
			// the coroutine back to its delay phase.
			count = -1;
			bSpeedCheck = false;
			bDelayTime = true;
			animationCount++;
		}
		count++;
	}
	
	public virtual new void ShowDialogAction()
	{
		if( obj_Dialog_Action == null )
			return;
		obj_Dialog_Action.SetActive(true);
	}
	
	/// <summary>
	/// True only when every collider is inactive. An empty collider array also yields true.
	/// </summary>
	public virtual new bool CheckActionStop()
	{
		int count = 0;
		for( int index = 0; index < obj_Collider.Length; index++ ){
			if( obj_Collider[index].active == false ){
				count++;
			}
		}
		if( count == obj_Collider.Length ){
			return true;
		}
		else
			return false;
	}

	public virtual new IEnumerator TimeCheck()
	{
		while(true){
			if( bStartAction == true ){
				// The first pass uses startDelayTime. Later rounds use delayTime in the delay
				// branch below.
				yield return new WaitForSeconds(startDelayTime);
				if( CheckActionStop() == false )
					ShowDialogAction();
				yield return new WaitForSeconds(actionTime);
				bDelayTime = false;
				bStartAction = false;
			}else{
				if( bDelayTime == false ){
					yield return new WaitForSeconds(speed);
					bSpeedCheck = true;
					UpdateMotion();
				}else{
					yield return new WaitForSeconds(delayTime);
					if( CheckActionStop() == false )
						ShowDialogAction();
					yield return new WaitForSeconds(actionTime);
					bDelayTime = false;
				}
				if(bEndAction == true)
					break;
			}
			yield return null;
		}  
	}
	
	/// <summary>
	/// Each call flips the state. Turning it off stops the coroutine and restores the initial
	/// flags, so turning it back on begins again with the start delay. The swing count is left as
	/// it was.
	/// </summary>
	public virtual new void SetActionEnable()
	{
		bActionEnable = !bActionEnable;
		
		if( bActionEnable == true ){
			Debug.Log("======= action enable : ");
			StartCoroutine("TimeCheck");
		}else{
			Debug.Log("======= action disable : ");
			StopCoroutine("TimeCheck");
			bSpeedCheck = true;
			bEndAction = false;
			bStartAction = true;
			bDelayTime = true;
		}
	}
	
	public virtual new void Main()
	{
	}
}
