/*
 * Click-to-color game: the player picks one of the penColors objects and then clicks troll
 * colliders, and each region takes the selected color once. TimeCheck first waits startDelayTime
 * and enlarges the default pen, then polls CheckProcess every frame. Once as many regions as there
 * are colliders have been painted, it waits endDelayTime and deactivates this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Controller_TrollDrawGame : MonoBehaviour 
{
	public Camera cam;
	public Collider[] cols;
	public GameObject[] penColors;
	
	public GameObject obj_Troll;
	
	public float startDelayTime;
	public float endDelayTime;
	
	private Ray ray;
	private RaycastHit hit;
	
	private bool isActionStart = true;
	private bool isEndAction;
	
	private int count;
	
	private int penColorID;
	private int trollID = -1;
	
	private Color[] penColorType = new Color[]{Color.blue, Color.green, Color.red, Color.yellow};
	
	public virtual void Start()
	{
		StartCoroutine("TimeCheck");
	}
	
	public virtual IEnumerator TimeCheck()
	{
		while (true)
		{
			if (isActionStart)
			{
				yield return new WaitForSeconds(startDelayTime);
				
				// penColorID starts at 0, so the first pen is shown as selected.
				penColors[penColorID].transform.localScale = new Vector3(1.2f, 1f, 2.4f);
				
				isActionStart = false;
			}
			else
			{
				CheckProcess();

				if (isEndAction)	
				{
					isActionStart = false;
					
					yield return new WaitForSeconds(endDelayTime);
					
					gameObject.SetActive(false);
				}
			}
			
			yield return null;
		}
	}
	
	public virtual void CheckProcess()
	{	
		if (isEndAction)	return; 
		
		if (Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				if (Time.timeScale == 0f)	return;
				
				if (CheckClickTroll(hit.transform.gameObject))
				{
					if (trollID >= 0 && trollID < obj_Troll.renderer.materials.Length)
					{
						// 색깔 변경
						obj_Troll.renderer.materials[trollID].color = penColorType[penColorID];
						
						// 클릭 갯수 체크
						count++;
						// Each collider is disabled after its click, so count reaches cols.Length
						// only once every region is painted.
						if (count >= cols.Length)	isEndAction = true;
					}
				}
			}
		}
	}
	
	public virtual bool CheckClickTroll(GameObject obj_Target)
	{
		bool isChangeState = false;
		
		for (int i = 0; i < cols.Length; i++)
		{
			if (obj_Target == cols[i].gameObject)
			{
				// Material indices are offset by one from collider indices, so cols[0] paints
				// materials[1] and cols[2] paints materials[3].
				trollID = i + 1;
				
				cols[i].gameObject.SetActive(false);
				
				isChangeState = true;
			}
		}
		
		for (int k = 0; k < penColors.Length; k++)
		{
			if (obj_Target == penColors[k])
			{
				// 이전 상태로 변경
				penColors[penColorID].transform.localScale = new Vector3(1f, 1f, 2f);
				
				// 새로운 색으로 변경 가능하도록 설정
				penColorID = k;
				penColors[k].transform.localScale = new Vector3(1.2f, 1f, 2.4f);
				
				// Clicking a pen only changes the selection and never paints.
				isChangeState = false;
			}
		}
		
		return isChangeState;
	}
}
