using UnityEngine;

// 낙하물체들 모두 물리효과 제거하고 transform 위치변경만

[System.Serializable]

public class fallObject_115c3 : MonoBehaviour
{
	
	
	private bool dropEnable = false;		//=> 낙하체가 지면에 닿았를 때 삭제
	
	private Vector3 originPos;	//=> 물체가 생성된 위치를 넘으면, 지면에 닿았다고 판정, 삭제
	
	public float fallSpeed = 0.05f;		//=> 좌우로 진동하며 낙하
	
	public virtual void Start()
	{
		originPos = transform.position;
	}

	public virtual void Update()
	{
		if(dropEnable)	
		{
		 	// 지면에 닿았는가를 판정(=> 닿았으면 삭제
			if(!(gameObject.transform.position.y >= -5 + originPos.y))
				 Destroy (gameObject);
			else
			{
				//=> 낙하검사완료 -> 낙하
				//낙하속도값 만큼 낮춤
				Vector3 pos = gameObject.transform.position;
				pos.y = gameObject.transform.position.y - fallSpeed;
				gameObject.transform.position = pos;
			   //좌우 진동
				pos = gameObject.transform.position;
			   	pos.x = originPos.x + Mathf.Sin(Time.time*2) * 0.5f;
				gameObject.transform.position = pos;
			}
				
		}
		   			
	}

	
	public virtual void ActionStart()
	{
		dropEnable = true;	
	}
	
	
	
	}
