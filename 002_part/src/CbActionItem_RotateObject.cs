/*
 * Turns an object to match another transform's rotation a set delay after a trigger.
 * StartSuccessAction or StartFailAction arms the timer according to bSuccessAction, and
 * ActionStart always arms it. TimeCheck runs ActionPlay once per arming. SetTarget and SetObject
 * let other code choose the reference rotation and the object to move.
 */
using UnityEngine;
[System.Serializable]
public class CbActionItem_RotateObject : MonoBehaviour
{
	public bool bSuccessAction;  
	public float delayTime;
	bool bActionStart;

	public float movingTime;
	public GameObject obj_Move;
	
	public Transform target_Transform;
        public iTween.EaseType easeType;

    public CbActionItem_RotateObject() {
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
		// With no target there is no rotation to copy, so the action does nothing.
		if(target_Transform == null)
            return;

        // The target's world Euler angles are applied as local angles ("islocal" true). The end
        // result matches the target's world rotation only when obj_Move's parent adds no rotation.
        Vector3 angle = target_Transform.rotation.eulerAngles; 

		iTween.RotateTo(obj_Move, iTween.Hash("islocal", true,
												"x", angle.x,
												"y", angle.y,
												"z", angle.z,
												"time", movingTime,
		                                      	"easetype", easeType));
	}

    public virtual void SetTarget(GameObject target) {
        // Stores the Transform itself, so its rotation is read when the action fires, not when
        // SetTarget is called.
        target_Transform = target.transform;
    }

    public virtual void SetObject(GameObject @object) {
		obj_Move = @object;
	}
}
