/*
 * A one-tap choice. While bStart is set, a touch ray of up to 100 units that hits a "UFO"-tagged
 * object closes input, places the brush beside it, spawns a touch effect, hides every obj and
 * shows a random success dialog and successScene. Hitting any other object shows a random fail
 * dialog and shakes the camera. While bTime is set, an idle countdown of waitTime reshows the wait
 * dialog and hand effect. ClickEnable and ClickDisable switch both flags together.
 */
using UnityEngine;

public class gameManagerBrush_e111w1 : MonoBehaviour 
{
	private Ray             ray;
	private RaycastHit      hit;
	
	private float limitTime;

	
	private GameObject clone;
	private GameObject clone2;

	private Vector3 hitOriginPos;
	private Vector3 hitOriginScale;
	
	
	public	Camera 			cam;	
	public	bool			bStart;
	public  bool 			bTime;

	
	public	GameObject[] 	obj;

	public	GameObject 		shakeCam;

	public 	GameObject 		brush;


	public 	GameObject 	touchEff;
	
	public 	GameObject[] 	completeEff;
	
	public 	GameObject[] 	successDialog;
	public 	GameObject[] 	failDialog;
	public 	GameObject 		waitDialog;

	public 	GameObject 		waitHandEff;

	public	float			waitTime = 15.0f;
	
	public	GameObject		successScene;
	
	void Start () 
	{
		limitTime = waitTime;
	}

	void Update () 
	{
		if(bStart)
		{
			InputListener();
		}

		if(bTime)
		{
			TimeCheck();
		}
	}

	void InputListener()
	{
		if(SHGameBase.GetTouch(cam, out ray) && bStart && Physics.Raycast(ray, out hit, 100f))
		{
			if(hit.transform.gameObject.tag == "UFO")
			{
				ClickDisable();
				limitTime = waitTime;
				waitHandEff.SetActive(false);

				hitOriginPos = hit.transform.position;
				hitOriginScale = hit.transform.localScale;
				// The hit object grows by 5%; SuccessAction, called in the same frame, restores
				// it.
				hit.transform.localScale = hitOriginScale * 1.05f;

				brush.transform.position = hitOriginPos;
				// The brush sits 1 unit left of and 1.75 units below the tapped object.
				brush.transform.position = new Vector3(brush.transform.position.x - 1f, brush.transform.position.y - 1.75f, brush.transform.position.z);

				clone = Instantiate(touchEff,hit.transform.position,Quaternion.Euler(90,0,0))  as GameObject;

				if(clone!=null)
				{
					clone.SetActive(true);
				}

				SuccessAction();
			}
			else
			{
				// Random.Range with ints excludes the upper bound, so any dialog in the array can
				// be chosen.
				failDialog[Random.Range(0,failDialog.Length)].SetActive(true);
				shakeCam.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void SuccessAction()
	{
		hit.transform.localScale = hitOriginScale;
		for(int i=0;i<obj.Length;i++)
		{
			obj[i].SetActive(false);
		}

		successDialog[Random.Range(0,successDialog.Length)].SetActive(true);
		successScene.SetActive(true);
	}
	
	void CompleteAction()
	{
		// Spawns a random completion effect at the position of the last UFO tap stored in
		// hitOriginPos.
		int n = Random.Range(0,completeEff.Length);
		
		clone2 = Instantiate(completeEff[n],hitOriginPos,Quaternion.Euler(90,0,0))  as GameObject;
		
		if(clone2!=null)
		{
			clone2.SetActive(true);
		}

		brush.SetActive(false);
	}
	
	void TimeCheck()
	{
		limitTime -= Time.deltaTime;
		if (bTime && limitTime < 0) 
		{
			// The countdown restarts, so the prompt repeats every waitTime seconds while idle.
			limitTime = waitTime;

			waitDialog.SetActive(true);
			waitHandEff.SetActive(true);
		}
	}

	void ClickEnable()
	{
		bStart = true;
		bTime = true;
	}

	void ClickDisable()
	{
		bStart = false;
		bTime = false;
	}
}
