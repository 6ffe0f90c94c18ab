/*
 * Rotates an object by a fixed angle, added to its current local rotation, a set delay after a
 * trigger. StartSuccessAction or StartFailAction arms the timer according to bSuccessAction, and
 * ActionStart always arms it. TimeCheck then runs ActionPlay once per arming. SetAngle and
 * SetObject let other code change the angle or the object before the action fires.
 */
using UnityEngine;
[System.Serializable]
public class CbActionItem_RotateByObject : MonoBehaviour
{
	public bool bSuccessAction;  
	public float delayTime;
	bool bActionStart;

	public float movingTime;
	public GameObject obj_Move;
	
	public Vector3 rotateAngle;
        public iTween.EaseType easeType;

    public CbActionItem_RotateByObject() {
        bSuccessAction = true;
        movingTime = 1.5f;
        easeType = iTween.EaseType.easeOutExpo;
    }

    public virtual void Start() 
	{
		bActionStart = false;
	}

        public virtual void ResetData() {
        bActionStart = false;
    }

	public virtual void  Update ()
	{
		
	}

    public virtual System.Collections.IEnumerator TimeCheck() {
    
		while(true)
		{
			if(bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				 
				ActionPlay();
				bActionStart = false;
			}

			yield return null;
		}
	}

        public virtual void StartSuccessAction() {
        if(bSuccessAction)
            bActionStart = true;

        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void  StartFailAction (){
        if(!bSuccessAction)
            bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionStart (){
		bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionPlay (){
		// A zero angle means nothing to turn, so no tween is started.
		if(rotateAngle == Vector3.zero)
            return;

        Vector3 angle = rotateAngle; 

		// iTween.RotateBy counts in whole turns, so degrees are divided by 360. For example, an
		// angle of (0, 90, 0) becomes y = 0.25, a quarter turn over movingTime seconds.
		iTween.RotateBy(obj_Move, iTween.Hash("islocal", true,
												"x", angle.x/360,
												"y", angle.y/360,
												"z", angle.z/360,
												"time", movingTime,
		                                      	"easetype", easeType));
	}

    public virtual void SetAngle(GameObject target) {
        // Copies the target's world rotation once, as Euler angles each in 0 to 360. A target at
        // -90 degrees on y therefore gives 270, a three-quarter turn.
        rotateAngle = target.transform.rotation.eulerAngles;
    }

    public virtual void SetObject(GameObject @object) {
		obj_Move = @object;
	}
}
